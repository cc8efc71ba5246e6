/*
 * Shows the star result by picking the animation clip for the star count. Values below 1 are
 * treated as 1, so 1 star uses arrAniClip[0].
 */
using UnityEngine;

public class GameResult : MonoBehaviour
{
	[SerializeField]
	private GameObject objEffect;
	[SerializeField]
	private GameObject objStar;
	[SerializeField]
	private AnimationClip[] arrAniClip;
	[SerializeField]
	private Animation anim;

	public void ShowResult(int star)
	{
		if (star - 1 < 0)
			star = 1;
		
		anim.clip = arrAniClip[star - 1];
		objStar.SetActive(true);
	}

	public bool GetActivity()
	{
		return objStar != null && objStar.activeSelf;
	}
}
