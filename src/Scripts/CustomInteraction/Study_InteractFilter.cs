using Oculus.Interaction;
using UnityEngine;

/// <summary>  
/// Interaction object과 interaction inputs 사이의 필터 클래스 예제
/// </summary>
public class Study_InteractFilter : MonoBehaviour, IGameObjectFilter
{
    /// <summary>
    /// Accepts every object, so this filter never excludes an interaction.
    /// </summary>
    public bool Filter(GameObject gameObject)
    {
        return true;
    }
}
