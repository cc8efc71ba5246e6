/*
 * Tracks ground coffee for each porterFilter. A particle named Particle_Coffee hitting this object
 * shows objCoffee and is told to FinishEvent. FillCoffee gives the current filter two doses when
 * it reports none, indexed by its nInstanceID. GetCoffeeCount then hands out one dose per call
 * through PutInCoffee and returns how many doses are left.
 */
using UnityEngine;

public class Grinder : MonoBehaviour
{
    [SerializeField] GameObject objCoffee;
    [SerializeField] GameObject objGrinderCoffee;
    bool isCoffee = true;
    bool isFillCoffee;

    /// <summary>
    /// Holds one dose counter per filter, so nInstanceID must be 0 or 1.
    /// </summary>
    int[] nGetCoffeCnt = new int[2];

    public PorterFilter_Renew porterFilter;

    private void OnParticleCollision(GameObject other)
    {
        
        if (other.gameObject.name.Equals("Particle_Coffee"))
        {
            if (!objCoffee.activeSelf)
            {
                objCoffee.SetActive(true);
            }
            other.gameObject.SendMessage("FinishEvent", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void FillCoffee()
    {
        if(porterFilter != null)
        {
            if (porterFilter.GetCoffee() == 0)
            {
                nGetCoffeCnt[porterFilter.nInstanceID] = 2;
            }
        }
        
    }

    public int GetCoffeeCount()
    {
        if (porterFilter == null) return 0;

        
        int type = porterFilter.nInstanceID;
        Debug.Log("GetCoffeeCount type : " + type.ToString() + " , nGetCoffeCnt[" + type.ToString() + "] : " + nGetCoffeCnt[type].ToString());
        if (isCoffee)
        {
            // After FillCoffee the count is 2. The first call puts coffee in and returns 1, the
            // second returns 0, and later calls return 0 with no change.
            if (nGetCoffeCnt[type] > 0)
            {
                nGetCoffeCnt[type]--;
                porterFilter.PutInCoffee();
                return nGetCoffeCnt[type];
            }
            else
            {
                return nGetCoffeCnt[type];
            }
        }
        else
        {
            return nGetCoffeCnt[type];
        }
    }

    public PorterFilter_Renew GetPorterFilter()
    {
        return porterFilter;
    }
}
