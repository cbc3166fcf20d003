// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): records every event it is given, for tests
// to read, and logs it to the console.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    /// <summary>One event sent to Umeng; Label, Attributes and Value are set as the call gave them.</summary>
    public class UmengEvent
    {
        public string EventId;
        public string Label;
        public Dictionary<string, string> Attributes;
        public int? Value;
    }

    /// <summary>One level event sent to Umeng.GA: Action is "start", "finish" or "fail".</summary>
    public class UmengLevelEvent
    {
        public string Action;
        public string Level;
    }

    public static class Analytics
    {
        public static readonly List<UmengEvent> Events = new List<UmengEvent>();

        /// <summary>Tests: forgets what was recorded.</summary>
        public static void Reset()
        {
            Events.Clear();
            GA.Levels.Clear();
        }

        public static void Start()
        {
            Debug.Log("[Umeng] start");
        }

        /// <summary>
        /// The flag is ignored and every event is still written to the console, unlike Umeng, where
        /// this call switches the SDK's own log output on or off.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
        }

        public static void Event(string eventId)
        {
            Record(new UmengEvent { EventId = eventId });
        }

        public static void Event(string eventId, string label)
        {
            Record(new UmengEvent { EventId = eventId, Label = label });
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Record(new UmengEvent { EventId = eventId, Attributes = new Dictionary<string, string>(attributes) });
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Record(new UmengEvent { EventId = eventId, Attributes = new Dictionary<string, string>(attributes), Value = value });
        }

        /// <summary>
        /// Empty here, so no session time is tracked, unlike Umeng, which uses the pause and resume
        /// calls to mark where a session stops and starts.
        /// </summary>
        public static void onPause()
        {
        }

        public static void onResume()
        {
        }

        public static void onKillProcess()
        {
        }

        static void Record(UmengEvent e)
        {
            Events.Add(e);
            string text = "[Umeng] event " + e.EventId;
            if (e.Label != null) text += " label=" + e.Label;
            if (e.Attributes != null)
                foreach (KeyValuePair<string, string> kv in e.Attributes) text += " " + kv.Key + "=" + kv.Value;
            if (e.Value.HasValue) text += " value=" + e.Value.Value;
            Debug.Log(text);
        }
    }

    public static class GA
    {
        public static readonly List<UmengLevelEvent> Levels = new List<UmengLevelEvent>();

        public static void StartLevel(string level)
        {
            Record("start", level);
        }

        public static void FinishLevel(string level)
        {
            Record("finish", level);
        }

        public static void FailLevel(string level)
        {
            Record("fail", level);
        }

        static void Record(string action, string level)
        {
            Levels.Add(new UmengLevelEvent { Action = action, Level = level });
            Debug.Log("[Umeng] level " + action + " " + level);
        }
    }
}
