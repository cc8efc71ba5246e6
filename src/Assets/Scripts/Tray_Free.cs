/*
 * Tracks which Drink-tagged objects are on the tray by adding and removing them, keyed by instance
 * ID, in GameMgr's shared in_tray_object collection.
 */
using UnityEngine;

public class Tray_Free : MonoBehaviour
{
    GameObject objDelivery = null;
    int objId = -1;
    private int nCurrentID = -1;

    private void OnTriggerEnter(Collider other)
    {
     

        string strTag = other.gameObject.tag;

        if (strTag.Equals("Hand"))
        {
            return;
        }

        if (strTag.Equals("Drink"))
        {
            GameObject drink = other.gameObject;
            int instanceID = drink.GetInstanceID();

            GameMgr gameManager = GameMgr.GetInstance();

            // nCurrentID skips repeated enter events from the drink last seen, and the key check
            // below keeps each drink listed once.
            if (nCurrentID == instanceID)
            {
                return;
            }

            nCurrentID = instanceID;

            if (!gameManager.in_tray_object.ContainsKey(other.gameObject.GetInstanceID()))
            {
                Debug.Log("Tray Add instanceID : " + nCurrentID);
                gameManager.in_tray_object.Add(nCurrentID, drink);
            }
        }
    }



    private void OnTriggerExit(Collider other)
    {
        string strTag = other.gameObject.tag;

        if (strTag.Equals("Drink"))
        {
            int instanceID = other.gameObject.GetInstanceID();

            // Exit clears nCurrentID only for that same drink, but removes any exiting drink from
            // the collection.
            if (nCurrentID == instanceID)
            {
                nCurrentID = -1;
            }

            Debug.Log("Tray Remove instanceID : " + instanceID);
            GameMgr.GetInstance().in_tray_object.Remove(instanceID);
        }
    }

}
