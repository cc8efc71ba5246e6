/*
 * Tracks one Guest-tagged collider inside this trigger by instance ID. It keeps the first collider
 * to enter and clears it only when that same collider exits; -1 means none.
 */
using UnityEngine;

public class DetectCharacter : MonoBehaviour
{
	private int nInstanceID = -1;

	private Guest parent;


	// Start is called before the first frame update
	void Start()
	{
		parent = transform.parent.GetComponent<Guest>();

	}

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log("CallTriggerEnter");
		if (other.CompareTag("Guest") && nInstanceID == -1)
		{
			nInstanceID = other.gameObject.GetInstanceID();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Guest"))
		{
			int otherId = other.gameObject.GetInstanceID();
			if (nInstanceID == otherId)
			{
				nInstanceID = -1;
			}
		}
	}
}
