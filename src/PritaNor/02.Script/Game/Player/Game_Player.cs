/*
 * Drives the Game-mode player HUD: hearts, coin score, timer text and order icons, and serves
 * food. Delivery runs Delivery_Food, which matches the objects in GameMgr's in_tray_object against
 * lstOrder through GetTrayObject. Each match is claimed and removed from the dictionary, and
 * Waiting_Delivery then carries it to the order's chair and hands it to the guest there. Objects
 * with no order number are destroyed, and a life is lost when nothing was delivered. Test_Delivery
 * and TestGetTrayObject use the same matching but drop matched order icons at once instead of
 * serving.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Game_Player : MonoBehaviour
{
	[SerializeField]
	private Texture[] texArrOrder;
	[SerializeField]
	private Transform tranParentOrder;
	[SerializeField]
	private GameObject pfbOrderInfo;
	[SerializeField]
	private TextMeshPro txtScore;
	public GameObject objGameUI;
	public TextMeshPro txtTimer;
	public TextMeshPro txtStaticTimer;

	#region Life
	[SerializeField]
	private Image[] objLife;
	[SerializeField]
	private Material matHeart;
	[SerializeField]
	private Material matHeartEmpty;
	private const int MAX_LIFE = 5;
	/// <summary>
	/// Counts the visible hearts; Init sets it to MAX_LIFE and CurrentLife lowers it.
	/// </summary>
	private int nCurLife;
	#endregion

	/// <summary>
	/// Pending order icons. An icon's position in this list is the string key used by
	/// RemoveOrder(string) and stamped as OwnKey during delivery.
	/// </summary>
	public List<OrderIcon> lstOrder = new List<OrderIcon>();

	/// <summary>
	/// Index strings collected by Test_Delivery; the list is cleared after their orders are
	/// removed.
	/// </summary>
	public List<string> lstRemoveOrder = new List<string>();

	public List<OrderIcon> lstRemoveOrderIcon = new List<OrderIcon>();

	private const int SECONDS_PER_MINUTE = 60;
	/// <summary>
	/// Countdown seconds for Normal play; 300 displays as 05:00.
	/// </summary>
	private float curLimitTimer = 300f;
	private float curTimer;

	#region Delivery
	public GameObject[] objDeliveryEffect;
	public GameObject[] objDeliveryParent;
	[SerializeField]
	private GameObject objDeliveryPrefab;
	[SerializeField]
	private GameObject objTrayEffect;
	#endregion

	#region CoinTxT
	public Animator animCoin;
	[SerializeField]
	private Animator animHeart;
	/// <summary>
	/// Sequence number handed to each new order icon; the first ShowOrder call passes 1.
	/// </summary>
	private int nCount = 0;
	private int nTextNum = 0;
	public bool bGetCoin = false;
	#endregion

	/// <summary>
	/// Clients show the stored coin total at start; the server skips the score text.
	/// </summary>
	private void Start()
	{
		if(!VRConfig.isServer)
			txtScore.text = string.Format("{0}", GameMgr.GetInstance().nEarnCoin);
	}

	public void CheckOrderList()
    {
        foreach (OrderIcon curOrder in lstOrder)
        {
			Debug.Log("insert Key list : " + curOrder.nCreateIndex.ToString());
        }
    }

	/// <summary>
	/// Builds a bare GameObject whose ThrowObject_Renew carries the order number and registers it
	/// in in_tray_object under its instance ID, as if it were a placed tray item.
	/// </summary>
	public void CreateTrayObject(int num)
    {
		GameObject gameobj = new GameObject();
		gameobj.AddComponent<ThrowObject_Renew>().SetOrderNum(num);
		Debug.Log("Create Tray num : " + num.ToString());
		GameMgr.GetInstance().in_tray_object.Add(gameobj.GetInstanceID(), gameobj);
	}
	public void Test_Delivery()
    {
		int index = 0;
		// Records the list position, as a string, of every order that finds a matching tray
		// object.
		foreach (OrderIcon curOrder in lstOrder)
		{
			if(TestGetTrayObject(index.ToString(), curOrder.OrderNum) != null)
            {
				lstRemoveOrder.Add(index.ToString());
			}
			index++;
		}
		if (lstRemoveOrder.Count > 0)
		{
			// Removes by position from the end so earlier positions stay valid. With matches at 0
			// and 2, removing 2 first leaves 0 where it was.
			for (int order = lstRemoveOrder.Count - 1; order >= 0; order--)
			{
				RemoveOrder(lstRemoveOrder[order]);
			}
			lstRemoveOrder.Clear();
		}
	}

	/// <summary>
	/// Performs the same claim-and-remove matching as GetTrayObject, written as nested ifs.
	/// </summary>
	public ThrowObject_Renew TestGetTrayObject(string key, int ordernum)
    {
		Dictionary<int, GameObject> traydic = GameMgr.GetInstance().in_tray_object;
		ThrowObject_Renew throw_obj = null;
		List<int> removelist = new List<int>();
		Debug.Log("tray_info.Count : " + traydic.Count.ToString());
		if (traydic.Count > 0)
		{
			foreach (int key_name in traydic.Keys)
			{
				throw_obj = null;
				Debug.Log("GetTrayObject Key Name : " + key_name.ToString());
				GameObject getobj = traydic[key_name];
				if (getobj != null)
				{
					throw_obj = getobj.GetComponent<ThrowObject_Renew>();
					// Only unclaimed objects (empty OwnKey) that GetSuccess accepts for the order
					// number qualify. The first one found is claimed with the caller's key.
					if (throw_obj != null && throw_obj.OwnKey.Equals(string.Empty))
					{
						if (throw_obj.GetSuccess(ordernum))
						{
							throw_obj.OwnKey = key;
							removelist.Add(key_name);
							break;
						}
						else
						{
							throw_obj = null;
						}
					}
					else
                    {
						throw_obj = null;
					}
				}
			}

			// Removal waits until after the foreach because changing a Dictionary while
			// enumerating it throws.
			if(removelist.Count != 0)
            {
				Debug.Log("Remove Key CAll");
				for (int index = 0; index < removelist.Count; index++)
				{
					int delete_key = removelist[index];
					GameMgr.GetInstance().in_tray_object.Remove(delete_key);
				}
			}
			if (throw_obj == null)
			{
				Debug.Log("GetTrayObject is null");
				return null;
			}
			else
			{
				Debug.Log("GetTrayObject GetObj");
				return throw_obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Fades the heart at the given index by driving its material's _Progress from 1 down to 0 in
	/// steps of 0.05, which makes 21 updates about 0.01 seconds apart. The 1.01 bound lets the
	/// final step at about 1.0 run despite float rounding. Index 1 also switches to the Game2
	/// music.
	/// </summary>
	public IEnumerator LifeAnimation(int index)
    {
		float progress = 0f;
		if (index == 1)
		{
			GameMgr.GetInstance().PlayBGM(Sound_BGM.Game2);
		}
		do
		{
			objLife[index].material.SetFloat("_Progress", 1 - progress);
			progress += 0.05f;
			yield return new WaitForSeconds(0.01f);
		} while (progress < 1.01f);
	}

	public void Delivery()
	{
		StartCoroutine(Delivery_Food());
	}

    public void EarnCoin(int num)
    {
        Debug.Log("Call EarnCoin");
        StartCoroutine(EarnCoinAnimation(num));
    }

    public void EarnCoinText()
	{
        txtScore.text = string.Format("{0}", GameMgr.GetInstance().nEarnCoin);
        Debug.Log("Get EarnCoin");
    }

    /// <summary>
    /// Adds the coins to GameMgr's total at once and plays the coin animation for one second. It
    /// then refreshes the score text and, 0.3 seconds later, clears bGetCoin.
    /// </summary>
    private IEnumerator EarnCoinAnimation(int earncoin)
    {
        Debug.Log("FirstAnimation");
		GameMgr.GetInstance().nEarnCoin += earncoin;
        animCoin.SetInteger("EarnCoin", 5);
        yield return new WaitForSeconds(1f);
        animCoin.SetInteger("EarnCoin", 0);
		EarnCoinText();
        yield return new WaitForSeconds(0.3f);

        bGetCoin = false;

        Debug.Log("EndAnimation");
    }

	public int CurrentLife
	{
		get { return nCurLife; }
		// Any assignment, including CurrentLife--, removes one heart; with 5 lives it hides
		// objLife[4]. Dropping to 1 switches to the Game2 music and starts the heart animator, and
		// dropping to 0 stops it. Once at 0, further assignments do nothing.
		set
		{
			if(nCurLife - 1 >= 0)
			{
				if (nCurLife - 1 == 1)
				{
					GameMgr.GetInstance().PlayBGM(Sound_BGM.Game2);
					animHeart.enabled = true;
				}
				else if(nCurLife -1 <= 0)
				{
					animHeart.enabled = false;
				}
                objLife[--nCurLife].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Formats curLimitTimer as mm:ss. For 125.7 seconds, minutes is 2 and seconds is (int)5.7 = 5,
	/// giving 02:05.
	/// </summary>
	public string GetTimer(float time)
	{
		int minutes = (int)(curLimitTimer / SECONDS_PER_MINUTE);
		int seconds = (int)(curLimitTimer - minutes * SECONDS_PER_MINUTE);
		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}

    /// <summary>
    /// Applies the same mm:ss formatting to the elapsed curTimer.
    /// </summary>
    public string GetCurTimer(float time)
    {
        int minutes = (int)(curTimer / SECONDS_PER_MINUTE);
        int seconds = (int)(curTimer - minutes * SECONDS_PER_MINUTE);
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public float CurrentLimitTimer {
		get { return curLimitTimer; }
		set { 
			curLimitTimer = value;
			// The limit text updates only in Normal play, and CurrentTimer updates txtTimer only
			// in Unlimit play, so each mode writes only its own timer.
			if (VRConfig.gametype == (int)ePlayMode.Normal)
				txtTimer.text = GetTimer(curLimitTimer);
		}
	}

	public void InitTimer()
    {
		txtTimer.text = string.Empty;
    }

	public float CurrentTimer
	{
		get { return curTimer; }
		set
		{
			curTimer = value;
			if(VRConfig.gametype == (int)ePlayMode.Unlimit)
				txtTimer.text = GetCurTimer(curTimer);
		}
	}

	private void Init()
	{
		if(VRConfig.gamemode == (int)Game_Mode.Game)
        {
			objGameUI.SetActive(true);
			// The label is chosen by using gametype as the array index: remaining time or elapsed
			// time.
			string[] str = new string[] { "남은 시간 :", "경과 시간 :" };
			txtStaticTimer.text = string.Format("{0}", str[VRConfig.gametype]);
		}
		nCurLife = MAX_LIFE;
		DrawLife();
		GameMgr.GetInstance().nEarnCoin = 0;
        txtScore.text = string.Format("{0}", GameMgr.GetInstance().nEarnCoin);
    }

	private void InitLife()
	{
		for (int i = 0; i < MAX_LIFE; ++i)
		{
			objLife[i].gameObject.SetActive(true);
		}
	}

	private void DrawLife()
	{
		InitLife();
	}

	#region Food
	/// <summary>
	/// Claims the first tray object that is unclaimed and accepted by GetSuccess for ordernum,
	/// stamps it with key, removes it from in_tray_object and returns it. It returns null when none
	/// qualifies, so each tray object serves at most one order.
	/// </summary>
	private ThrowObject_Renew GetTrayObject(string key, int ordernum)
	{
		Dictionary<int, GameObject> traydic = GameMgr.GetInstance().in_tray_object;
		ThrowObject_Renew throw_obj = null;
		List<int> removelist = new List<int>();
		if (traydic.Count == 0)
			return null;

		foreach (int key_name in traydic.Keys)
		{
			throw_obj = null;
			Debug.Log("GetTrayObject Key Name : " + key_name.ToString());
			GameObject getobj = traydic[key_name];
			if (getobj == null)
				continue;

			throw_obj = getobj.GetComponent<ThrowObject_Renew>();
			if (throw_obj != null && throw_obj.OwnKey.Equals(string.Empty) && throw_obj.GetSuccess(ordernum))
			{
				throw_obj.OwnKey = key;
				removelist.Add(key_name);
				break;
			}
			throw_obj = null;
		}

		// Removal happens after the loop because a Dictionary cannot change while it is
		// enumerated.
		if (removelist.Count != 0)
		{
			Debug.Log("Remove Key CAll");
			foreach (int delete_key in removelist)
				GameMgr.GetInstance().in_tray_object.Remove(delete_key);
		}

		if (throw_obj == null)
		{
			Debug.Log("GetTrayObject is null");
			return null;
		}
		Debug.Log("GetTrayObject GetObj");
		return throw_obj;
	}

	/// <summary>
	/// After waittime, flashes the chair's delivery effect. 0.125 seconds later it calls
	/// ReleaseRigid, reparents the food to the chair's slot at its origin, and renames it
	/// DeliveryFood, the name ClearFood looks up. After another 0.5 seconds it hands the food to
	/// the guest at that chair.
	/// </summary>
	private IEnumerator Waiting_Delivery(int num, ThrowObject_Renew throw_obj, float waittime)
	{
		Debug.Log("Waiting_Delivery - number : " + num.ToString());

		yield return new WaitForSeconds(waittime);
		GameMgr.GetInstance().PlayEffect(SoundEffect.ServingFood);
		objDeliveryEffect[num].SetActive(true);
        yield return new WaitForSeconds(0.125f);
        throw_obj.ReleaseRigid();
        GameObject obj = throw_obj.gameObject;
        obj.transform.SetParent(objDeliveryParent[num].transform);
		obj.name = "DeliveryFood";
		obj.tag = "FoodProp";
		obj.transform.localPosition = Vector3.zero;

		objDeliveryEffect[num].SetActive(false);
		yield return new WaitForSeconds(0.5f);
		GameMgr.GetInstance().nChairGuestIdx[num].Eat_Object(obj);
	}

	/// <summary>
	/// Shows the tray flash for 0.25 seconds, then an empty tray costs a life. Otherwise each order
	/// is matched using its list position as key, and every match starts Waiting_Delivery to the
	/// order's chair. Tray objects whose nOrderNum is -1 are then destroyed, and a life is lost
	/// when no order matched.
	/// </summary>
	private IEnumerator Delivery_Food()
	{
		ThrowObject_Renew throw_obj = null;
		int idx = 0;

		yield return new WaitForSeconds(0.125f);
		GameMgr.GetInstance().PlayEffect(SoundEffect.ServingFood);
		objTrayEffect.SetActive(true);

		yield return new WaitForSeconds(0.25f);
		objTrayEffect.SetActive(false);

		if (GameMgr.GetInstance().in_tray_object.Count == 0)
		{
			Debug.Log("Failed");
			GameMgr.GetInstance().PlayOntShotSound(SoundEffect.OrderFail);
			GameMgr.GetInstance().GetPlayer().CurrentLife--;
		}
		else
		{
			Debug.Log("Delivery_Food Check");
			bool isDelivered = false;
			foreach (OrderIcon curOrder in lstOrder)
			{
				// Each call can claim and remove only one tray object, so two orders for the same
				// dish need two matching objects.
				throw_obj = GetTrayObject(idx.ToString(), curOrder.OrderNum);
				if (throw_obj != null)
				{
					lstRemoveOrderIcon.Add(curOrder);
					StartCoroutine(Waiting_Delivery(curOrder.ChairNum, throw_obj, 0.5f));
					isDelivered = true;
				}
				idx++;
			}

			// Collects keys first and removes and destroys afterwards, because the dictionary is
			// being enumerated.
			List<int> removeList = new List<int>();
			Dictionary<int, GameObject> traydic = GameMgr.GetInstance().in_tray_object;
			foreach (int key_name in traydic.Keys)
			{
				ThrowObject_Renew throw_key_obj = null;
				GameObject getobj = traydic[key_name];
				if (getobj != null)
				{
					throw_key_obj = getobj.GetComponent<ThrowObject_Renew>();
					if (throw_key_obj != null && throw_key_obj.nOrderNum == -1)
					{
						removeList.Add(key_name);
					}
				}
			}
			if (removeList.Count != 0)
			{
				for (int index = 0; index < removeList.Count; index++)
				{
					int delete_key = removeList[index];
					GameObject deleteobj = GameMgr.GetInstance().in_tray_object[delete_key];

					GameMgr.GetInstance().in_tray_object.Remove(delete_key);
					Destroy(deleteobj);
				}
			}

			if (!isDelivered)
			{
				GameMgr.GetInstance().PlayOntShotSound(SoundEffect.OrderFail);
				GameMgr.GetInstance().GetPlayer().CurrentLife--;
			}
		}
	}

	#endregion

	#region Manager
	public void ClearAllFood()
	{
		for (int index = 0; index < objDeliveryEffect.Length; index++)
		{
			// Looks for a child named DeliveryFood, the name Waiting_Delivery gives served food,
			// beside each delivery effect.
			Transform tran_food = objDeliveryEffect[index].transform.parent.Find("DeliveryFood");
			if (tran_food != null)
				Destroy(tran_food.gameObject);
		}
	}

	public void ClearFood_Interval(float time)
	{
		// Invoke resolves the method by name, so renaming ClearAllFood would break this delayed
		// call.
		Invoke("ClearAllFood", time);
	}

	public void ClearFood(int num)
	{
		Transform tran_food = objDeliveryEffect[num].transform.parent.Find("DeliveryFood");
		if(tran_food != null)
			Destroy(tran_food.gameObject);
	}

	/// <summary>
	/// Resets lives, score and the mode's HUD, then shows the score.
	/// </summary>
	public void CreatePlayer()
    {
		Init();
		txtScore.gameObject.SetActive(true);
	}

	public void GameOver()
	{
		GameMgr.GetInstance().StopBgm();
		VRConfig.isPlay = false;
		// The theme music, cast from thematype to Sound_BGM, resumes after the delay returned by
		// Get_PlayOneshotSound for the game-over sound.
		StartCoroutine(GameOverBGM((Sound_BGM)VRConfig.thematype, GameMgr.GetInstance().Get_PlayOneshotSound(SoundEffect.GameOver)));
	}

	private IEnumerator GameOverBGM(Sound_BGM bgm, float delayTime)
    {
		yield return new WaitForSeconds(delayTime);
		GameMgr.GetInstance().AllStopEffect();
		GameMgr.GetInstance().PlayBGM(bgm);
	}

	public void CreatePlayer(float time)
    {
		Invoke("CreatePlayer_Interval",time);
    }
    #endregion

    #region Order

    /// <summary>
    /// key must parse as an int. The icon draws texArrOrder[order_idx] and receives the next
    /// sequence number before joining lstOrder.
    /// </summary>
    public OrderIcon ShowOrder(string key, int order_idx)
	{
        Debug.Log("ShowOrder key : " + key);
        GameObject obj = Instantiate(pfbOrderInfo);
		OrderIcon item = obj.GetComponent<OrderIcon>();
		item.SetDraw(texArrOrder[order_idx], int.Parse(key), order_idx, ++nCount);
		obj.transform.SetParent(tranParentOrder, false);
		lstOrder.Add(item);

        return item;
	}

	/// <summary>
	/// key is a position in lstOrder, so it must parse as an in-range int. Later icons shift down
	/// one place after the removal.
	/// </summary>
	public void RemoveOrder(string key)
	{
		Debug.Log("key : " + key);
		if(lstOrder[int.Parse(key)] != null)
        {
			GameObject obj = lstOrder[int.Parse(key)].gameObject;
			lstOrder.RemoveAt(int.Parse(key));
			Destroy(obj);
		}
	}

	public void RemoveOrder(OrderIcon item)
	{
		if (lstOrder.Remove(item))
			Destroy(item.gameObject);
	}

	/// <summary>
	/// Destroys every icon still alive, then empties the list.
	/// </summary>
	public void InitOrder()
	{
		foreach (OrderIcon item in lstOrder)
		{
			if(item != null)
            {
				Destroy(item.gameObject);
			}
		}
		lstOrder.Clear();
	}

	public Texture GetTexture(int index)
	{
        return texArrOrder[index];		
	}

	#endregion
}
