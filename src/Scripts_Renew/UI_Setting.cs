using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 옵션창 스크립트
/// </summary>
public class UI_Setting : MonoBehaviour
{
    [SerializeField] private BtnGroupToggle[] arrOption;

    // Button에서 콜해주는 함수, 이쪽 UI만 꺼줌
    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves every toggle group, then closes. OnClose alone leaves the stored values unchanged.
    /// </summary>
    public void Save()
    {
        // FxSave, BGM Save
        for (int i = 0; i < arrOption.Length; i++)
        {
            arrOption[i].Save();
        }
        OnClose();
    }
}
