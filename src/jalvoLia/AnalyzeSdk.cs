/*
 * Singleton entry point for game analytics. Init builds the Umeng and Firebase wrappers with the
 * current IsDebugUm value, and each later call forwards to them; when IsTestUm is true, every call
 * does nothing and A/B lookups return a fixed value. SetUmDebug must come before Init, because the
 * wrappers read the flag only when they are built. With IsTestUm false, every forwarding call
 * requires Init first, since the wrappers stay null until then.
 */
using UnityEngine;
using System.Collections.Generic;
namespace jalvoLia
{
	public class AnalyzeSdk:Singleton<AnalyzeSdk>
	{
		private UmSdk _umSdk;
		private FireBaseSdk _fireBaseSdk;
		/// <summary>
		/// 多个字段统一用@符号隔开
		/// </summary>
		private char _splitChar;
		public bool IsTestUm = false;
		public bool IsDebugUm = false;

		private AnalyzeSdk()
		{
			
		}
		public void Init()
		{
			if (!IsTestUm) {
				_umSdk = new UmSdk (IsDebugUm);
				_fireBaseSdk = new FireBaseSdk (IsDebugUm);
				// '@' separates key and value inside each args string, for example "level@5", so
				// keys and values must not contain '@'.
				_splitChar = '@';
			}
		}
		public void SetUmDebug(bool isDebug)
		{
			// Only wrappers created by a later Init pick this up.
			IsDebugUm = isDebug;
		}
        /// <summary>
        /// 外部调用不要用参数带 @
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="dic"></param>
		public void FireBaseOnEvent(string eventName,Dictionary<string,string> dic)
		{
			if (!IsTestUm)
				_fireBaseSdk.OnEvent (eventName, dic);
		}
		/// <summary>
		/// 调用普通事件的统计
		/// </summary>
		/// <param name="eventID"></param>
		public void OnEvent(string eventID)
		{
			if (!IsTestUm)
				_umSdk.OnEvent (eventID);
		}
		/// <param name="eventID"></param>
		/// <param name="label"></param>
		public void OnEventByLabel(string eventID, string label)
		{
			if (!IsTestUm)
				_umSdk.OnEvent (eventID, label);
		}
        /// <summary>
        /// 外部调用不要用参数带 @
        /// </summary>
        /// <param name="eventID"></param>
        /// <param name="args"></param>
		public void OnEventByArgs(string eventID, params string[] args)
		{
			// Each arg is "key@value"; entries that don't split into exactly two parts are dropped
			// by UmSdk.
			if (!IsTestUm)
				_umSdk.OnEvent (eventID, args, _splitChar);
		}
        /// <summary>
        /// 外部调用不要用参数带 @
        /// </summary>
        /// <param name="eventID"></param>
        /// <param name="args"></param>
        /// <param name="value"></param>
		public void OnEventValue(string eventID, string[] args, int value)
		{
			if (!IsTestUm)
				_umSdk.OnEventValue (eventID, args, _splitChar, value);
		}

		/// <summary>
		/// 关卡的统计
		/// </summary>
		/// <param name="levelID"></param>
		public void StartLevel(string levelID)
		{
			if (!IsTestUm)
				_umSdk.StartLevel (levelID);
		}
		public void FinishLevel(string levelID)
		{
			if (!IsTestUm)
				_umSdk.FinishLevel (levelID);
		}
		public void FailLevel(string levelID)
		{
			if (!IsTestUm)
				_umSdk.FailLevel (levelID);
		}
		public string GetABTestKey (string key)
		{
			if (!IsTestUm)
				return SdkUtils.Instance.GetABTestKey (key);
			// In test mode every A/B key reads as "1".
			return "1";
		}

	}
}
