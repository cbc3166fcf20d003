/*
 * Wraps Umeng analytics: the constructor starts the Umeng session and sets its log flag, and each
 * method forwards one event or level call, echoing it to the Unity console when IsDebug is set.
 * The overloads that take an args array turn "key<sep>value" strings into a dictionary before
 * sending.
 */
using UnityEngine;
using System.Collections.Generic;

public class UmSdk
{
	public bool IsDebug = false;
	public UmSdk(bool isDebug)
	{
		if (isDebug) {
			Debug.Log ("untiy um init :");
		}
		Umeng.Analytics.Start();
		SetDebugLog (isDebug);
	}
	public void SetDebugLog(bool islog)
	{
		this.IsDebug = islog;
		Umeng.Analytics.SetLogEnabled(islog);
	}
	public void OnEvent(string eventID)
	{
		Umeng.Analytics.Event(eventID);
		if (IsDebug) {
			Debug.Log ("unity um OnEvent："+eventID);
		}
	}
	public void OnEvent(string eventID, string label)
	{
		Umeng.Analytics.Event(eventID, label);
		if (IsDebug) {
			Debug.Log ("unity um OnEvent："+eventID +" label："+ label);
		}
	}
	public void OnEvent(string eventID, string[] args,char splitChar)
	{
		Dictionary<string,string> dict = new Dictionary<string, string> ();
		for (int i = 0; i < args.Length; i++) {
			// Only args that split into exactly two parts are kept, so with '@' the arg "lvl@3"
			// becomes lvl=3, while "a@b@c" or "x" is dropped.
			string[] strs = args [i].Split (splitChar);
			if (strs.Length == 2) {
				// Dictionary.Add throws on a repeated key, so two args with the same key abort the
				// event.
				dict.Add (strs [0], strs [1]);
			}
		}
		Umeng.Analytics.Event(eventID, dict);
	}
	public void OnEventValue(string eventID, string[] args,char splitChar, int value)
	{
		Dictionary<string,string> dict = new Dictionary<string, string> ();
		for (int i = 0; i < args.Length; i++) {
			string[] strs = args [i].Split (splitChar);
			if (strs.Length == 2) {
				dict.Add (strs [0], strs [1]);
			}
		}
		Umeng.Analytics.Event(eventID, dict,value);
		if (IsDebug) {
			string argsDebug = string.Empty;
			for (int i = 0; i < args.Length; i++) {
				// The log shows the raw args joined by "##", including any that were dropped from
				// the dictionary.
				argsDebug += args [i] + "##";
			}		
			Debug.Log ("unity um OnEvent："+eventID +" args："+ argsDebug +" value："+ value);
		}
	}
	public void StartLevel(string levelID)
	{
		Umeng.GA.StartLevel(levelID);
		if (IsDebug) {
			Debug.Log ("unity um StartLevel："+levelID);
		}
	}
	public void FinishLevel(string levelID)
	{
		Umeng.GA.FinishLevel(levelID);
		if (IsDebug) {
			Debug.Log ("unity um FinishLevel："+levelID);
		}
	}
	public void FailLevel(string levelID)
	{
		Umeng.GA.FailLevel(levelID);
		if (IsDebug) {
			Debug.Log ("unity um FailLevel："+levelID);
		}
	}


}
