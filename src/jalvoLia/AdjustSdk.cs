/*
 * Singleton that forwards Adjust event reports, with or without string parameters, unchanged to
 * SdkUtils.Instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jalvoLia
{
	class AdjustSdk : Singleton<AdjustSdk>
	{
		/// <summary>
		/// 上报 Adjust 事件
		/// </summary>
		public void TrackEvent(string eventName)
		{
			SdkUtils.Instance.AdjustTrackEvent(eventName);
		}
		public void TrackEventParam(string eventName,Dictionary<string,string> dic)
		{
			SdkUtils.Instance.AdjustTrackEventParam(eventName, dic);
		}

	}

}
