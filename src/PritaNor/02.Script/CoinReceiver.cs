/*
 * Forwards coin calls to the assigned Game_Player's score text and to GameMgr's coin sound.
 */
using UnityEngine;

public class CoinReceiver : MonoBehaviour
{
	[SerializeField]
	private Game_Player parent;

	#region Anim

	public void EarnCoin()
	{
		parent.EarnCoinText();
	}

	public void PlayEarnCoinSound()
	{
		GameMgr.GetInstance().PlayOntShotSound(SoundEffect.GetCoin);
	}

	#endregion
}
