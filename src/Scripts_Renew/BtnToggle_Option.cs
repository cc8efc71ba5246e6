using UnityEngine;

// 옵션 토글 버튼 (On 또는 Off 한 개), BtnGroupToggle 에서 그림
public class BtnToggle_Option : MonoBehaviour
{
    [SerializeField]
    private GameObject objOn;   // 선택 상태 표시

    private bool bOn = false;

    public bool isOn
    {
        get { return bOn; }
        set
        {
            bOn = value;
            if (objOn != null)
                objOn.SetActive(bOn);
        }
    }
}
