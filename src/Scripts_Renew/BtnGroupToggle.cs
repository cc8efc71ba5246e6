using UnityEngine;
using UnityEngine.UI;
using Lorvetix;


// Setting 창의 토글 버튼들 관장
public class BtnGroupToggle : MonoBehaviour
{
    public Setting sOptionValue; // SFX, BGM
    private bool bState;
    public BtnToggle_Option[] arrOption; // On, Off 두개 각 켜져있는지 Bool값

    // Toggle 켜져 있는지 체크해서 Draw로 그림
    private void OnEnable()
    {
        // The saved value is reloaded on every enable, so toggles made without Save are dropped
        // when the window reopens.
        bState = SaveData.GetOption(sOptionValue);
        Debug.Log("bState : " + bState.ToString());
        Draw();
    }

    public void Draw()
    {
        // Entry 0 is On and entry 1 is Off. They always show opposite states, so at least two
        // entries are required.
        arrOption[0].isOn = bState;
        arrOption[1].isOn = !bState;
    }

    public void OnSelect(BtnToggle_Option option)
    {
        Debug.Log("Click Toggle");
        // Clicking the button that is already on does nothing. Any other click flips the state.
        if (option.isOn)
            return;
        bState = !bState;
        Draw();
    }

    /// <summary>
    /// The state is persisted only when this is called.
    /// </summary>
    public void Save() { SaveData.SaveOption(sOptionValue, bState); }
}
