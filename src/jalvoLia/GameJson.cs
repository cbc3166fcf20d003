/*
 * Loads configuration tables from JSON text assets under Resources/GameJson into typed arrays on a
 * singleton. Init fills four of the arrays and must run before they are read.
 */
using UnityEngine;

namespace jalvoLia
{
    public class GameJson : Singleton<GameJson>
    {
        public const string ROAD_SETTING = "RoadSetting";
        public const string ROAD_SETTINGLOOP = "RoadSettingLoop";
        public const string SKIN = "Skin";
        public const string MUSIC = "Music";
        public const string JSON_BARRIER_COMBINE = "BarrierCombine";

        public RoadSettingStruct[] RoadSettingJson;
        public RoadSettingLoopStruct[] RoadSettingLoopJson;
        public SkinStruct[] SkinJson;
        public MusicStruct[] MusicJson;

        public int[] LevelJson;


        public const string JSON_TEST = "TestWeapon";
        public void Init()
        {
            RoadSettingJson = GetJson<RoadSettingStruct[]>(ROAD_SETTING);
            RoadSettingLoopJson = GetJson<RoadSettingLoopStruct[]>(ROAD_SETTINGLOOP);
            SkinJson = GetJson<SkinStruct[]>(SKIN);
            MusicJson = GetJson<MusicStruct[]>(MUSIC);
        }

        public void InitTest()
        {
        }

        /// <summary>
        /// Builds the resource path from the key, so SKIN loads GameJson/Skin, and maps the text
        /// into T with LitJson. A missing asset makes Resources.Load return null, and reading .text
        /// then throws.
        /// </summary>
        private T GetJson<T>(string key)
        {
            string json = Resources.Load<TextAsset>(string.Format("GameJson/{0}", key)).text;
            return LitJson.JsonMapper.ToObject<T>(json);
        }
    }
}
