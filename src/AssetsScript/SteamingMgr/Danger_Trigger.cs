/*
 * In Silsip mode, when a collider whose name contains HandDangerPoint enters after the lever has
 * been grabbed, spawns an active copy of objMinusParticle under tranParent, placed relative to
 * that parent.
 */
using UnityEngine;

public class Danger_Trigger : MonoBehaviour
{
    [SerializeField]
    private Steam_Lever_Button lever;
    
    [SerializeField]
    private GameObject objMinusParticle;

    [SerializeField]
    private Transform tranParent;

    private void OnTriggerEnter(Collider other)
    {
        if(VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            if(other.name.Contains("HandDangerPoint"))
            {
                if(lever.GetHeatedNozzle())
                {
                    GameObject objPar = Instantiate(objMinusParticle, tranParent, false);
                    objPar.SetActive(true);
                }
            }
        }
    }
}
