/*
 * Sends Firebase events through the current Unity Android activity. The parameter dictionary is
 * flattened into parallel key and value arrays and passed to the activity's fireBaseOnEvent
 * method. IsDebug only gates the init log.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jalvoLia
{
public class FireBaseSdk
{
	public bool IsDebug = false;
	public FireBaseSdk(bool isDebug)
	{
		if (isDebug) {
			Debug.Log ("untiy firebase init");
		}
		SetDebugLog (isDebug);

	}
	public void SetDebugLog(bool islog)
	{
		this.IsDebug = islog;
	}
	public void OnEvent(string eventName,Dictionary<string,string> dic)
	{
		List<string> keys = new List<string> ();
		List<string> values = new List<string> ();
		// Keys and values are appended in the same enumeration, so index i in both arrays is one
		// pair; a null dic throws here.
		ParseArray (dic, ref keys, ref values);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("fireBaseOnEvent", eventName,keys.ToArray(), values.ToArray());
	}
	public static AndroidJavaObject ParseMap(Dictionary<string, string> dic)
	{
		// A null dictionary gives a null map; otherwise every pair is put into a new
		// java.util.HashMap.
		if (dic == null) {
			return null;
		}
		AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap");
		foreach (KeyValuePair<string, string> kv in dic) {
			hashMap.Call<string> ("put", kv.Key, kv.Value);
		}
		return hashMap;

	}
	public static void ParseArray(Dictionary<string, string> dic, ref List<string> keys,ref List<string> values)
	{
		foreach (KeyValuePair<string,string> kv in dic) {
			keys.Add (kv.Key);
			values.Add (kv.Value);
		}
	}
	
}
}
