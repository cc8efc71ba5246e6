/*
 * Clears the current EventSystem selection whenever this object is clicked, so it does not stay
 * selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSystem_Script : MonoBehaviour, IPointerClickHandler
{
    // Button click시 호출한다.
    public void OnPointerClick(PointerEventData eventData)
    {
        EventSystem.current.SetSelectedGameObject(null);
    }
}
