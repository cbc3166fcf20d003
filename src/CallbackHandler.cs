/*
 * Public handlers that take one string each and turn share results and Google purchase or
 * subscription results into facade notifications, analytics calls and VIP state; purchase messages
 * carry fields separated by '|'.
 */
using UnityEngine;
using jalvoLia;

public class CallbackHandler : MonoBehaviour
{
	public void ShareSuc(string context)
	{
		ApplicationFacade.Instance.SendNotification("SHARE_SUCCESS");
	}
	
	public void ShareFail(string context)
	{
		ApplicationFacade.Instance.SendNotification("SHARE_FAIL");
	}
	/// <summary>
	/// 谷歌支付成功
	/// </summary>
	/// <param name="msg"></param>
	public void GooglePaySuccess(string msg)
	{
		// At least two '|' fields are needed, SKU first; with fewer, indexing strs[1] throws
		// before anything is recorded.
		string[] strs = msg.Split ('|');
		GameAnalysisData.BuyFromShopEnd (strs[0] ,strs[1]);
		// Analytics has already been sent, so an unknown SKU is still recorded and only logged as
		// an error.
		if (!GameGlobalData.GoogleSkuIdDic.ContainsKey (strs [0])) {
			Debug.LogError ("GooglePaySuccess msg not contain :" +msg);
		}
	}
	public void GoogleVipSuccess(string msg)
	{
		string[] strs = msg.Split ('|');
		if (strs [0] == "diamond_membership") {
			VipManager.Instance.VipDate = strs [1];
			VipManager.Instance.VipStatus = true;
			VipManager.Instance.VipCanFree = false;
			ApplicationFacade.Instance.SendNotification ("VIP_STATE_UPDATE_SUCCESS", strs [1]);
		}
		// A third field, when present, goes to subscription analytics whatever the product id is.
		if (strs.Length == 3) {
			GameAnalysisData.BuyFromSubscribeEnd (strs [2]);
		}

	}

	public void GooglePayFail(string msg)
	{
	}
	public void Init(string context)
	{
	}
}
