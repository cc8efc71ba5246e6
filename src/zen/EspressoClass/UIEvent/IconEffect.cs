/*
 * Bobs this UI element up and down between fMinPos and fMaxPos at 15 units per second. A coroutine
 * drives the movement and restarts on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconEffect : MonoBehaviour {

	Image imgArrow;

	private bool isDown = true;
	private float speed = 15.0f;
	public float fMinPos;
	public float fMaxPos;

	void Start () {
		imgArrow = GetComponent<Image>();
	}

	void OnEnable()
	{
		StartCoroutine(MoveObject());
	}

	IEnumerator MoveObject()
	{
		Vector3 pos = this.transform.localPosition;
		

		// The direction flips only after a bound is crossed, so the position can pass it by one
		// frame's step. Unity stops the coroutine when the object is deactivated, and isDown
		// carries over to the next enable.
		do
		{
			if (isDown)
			{
				pos.y -= Time.deltaTime * speed;
			}
			else
			{
				pos.y += Time.deltaTime * speed;
			}

			this.transform.localPosition = pos;

			if (pos.y <= fMinPos)
			{
				isDown = false;
			}
			else if (pos.y >= fMaxPos)
			{
				isDown = true;
			}

			yield return new WaitForEndOfFrame();
		}
		while(this.gameObject.activeSelf);
	}
}
