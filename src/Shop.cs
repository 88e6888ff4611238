/*
 * Runs the in-game shop panel: button indexes 0 to 7 start a store purchase of the matching
 * product, and index 100 closes the panel and resumes play. processPurchaseFinished takes a
 * delimited result string, matches it against the product table and the saved GoodsLD, and credits
 * coins or RedDiamond. OnGoogleIAP is a coroutine that posts purchase data and its signature over
 * HTTP and hands the reply or error text to the Android activity.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Shop : MonoBehaviour
{
	/// <summary>
	/// IAPCOUNT, IAPREVENUE and IAPID are parallel tables: entry i of each describes the same
	/// product, so all three must keep eight entries in the same order.
	/// </summary>
	public static readonly int[] IAPCOUNT = new int[8] { 70, 300, 900, 1500, 5000, 20000, 3, 30 };
	public static readonly float[] IAPREVENUE = new float[8] { 0.99f, 2.99f, 6.99f, 9.99f, 29.99f, 99.99f, 0.99f, 6.99f };
	public static readonly string[] IAPID = new string[8] { "co_70_coin", "co_300_coin", "co_900_coin", "co_1500_coin",
			"co_5000_coin", "co_20000_coin", "co_3_gem", "co_30_gem"};

	private void Start()
	{
	}
	public void OnClick(int i)
	{
		switch (i)
		{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				// Indexes 0 to 7 map straight onto IAPID, so button index 2 buys co_900_coin.
				IAPInterface.Init.Buy(Shop.IAPID[i]);
				break;
			case 100:
				// Undoes the pause by restoring a time scale of 1 and re-enabling BuffManager,
				// then hides the panel.
				BuffManager.Current.runEnable = true;
				Time.timeScale = 1.0f;
				gameObject.SetActive(false);
				BuffManager.Current.enabled = true;
				break;
		}
	}

	public void processPurchaseFinished(string json)
	{
		// Field 0 is the product id and field 1 must equal the stored GoodsLD; a result that
		// matches no product, or carries another GoodsLD, returns without crediting anything.
		string[] jsonFields = json.Split(new string[] { "@@@@" }, StringSplitOptions.None);
		int index = -1;

		for (int i = 0; i < Shop.IAPID.Length; ++i)
		{
			if (Shop.IAPID[i] == jsonFields[0] && GameDataManager.gameData.GoodsLD == jsonFields[1])
			{
				index = i;
				break;             
			}
		}

		if (index == -1)
			return;

		// The product id's own text picks the currency: co_300_coin (index 1) adds 300 coins, and
		// co_3_gem (index 6) adds 3 RedDiamond.
		if (jsonFields[0].Contains("coin"))
		{
			GameDataManager.Init.ChangeCoin(Shop.IAPCOUNT[index], "normal");
		}
		else if (jsonFields[0].Contains("gem"))
		{
			GameDataManager.gameData.RedDiamond += Shop.IAPCOUNT[index];
		}
	}

	public IEnumerator OnGoogleIAP(string pinfo, string psign)
	{
		string url = String.Format("http://paycheck.example");
		string postData = "{\"PurchaseInfo\" : \"" + pinfo +"\", \"Signature\" : \"" + psign + "\", \"AppId\" : \"YOUR_APP_ID\", \"Provider\" : \"Google\"}";

		Debug.Log("-----------------------------------------------");
		Debug.Log("-----------------------------------------------");

		byte[] bytes = Encoding.UTF8.GetBytes(postData);

		WWW www = new WWW(url, bytes);

		yield return www;

		// Both outcomes go to the same GoogleIAPAuth call and differ only in their text prefix.
		if (www.error != null)                                      
		{
			string res = "error is :" + www.error;
			Debug.Log(res);

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if (null != jo)
					{
						jo.Call("GoogleIAPAuth", res);
					}
				}
			}
		}
		else
		{
			string res = "request result :" + www.text;
			Debug.Log(res);

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if (null != jo)
					{
						jo.Call("GoogleIAPAuth", res);
					}
				}
			}
		}
	}
}
