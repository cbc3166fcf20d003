/*
 * Builds color skins from SkinJson, turning each 0–255 RGB triple into a Unity Color, and hands
 * them out by index with wraparound. GetSkin builds the list on first use, and Init clears it
 * first so that calling it again does not add duplicates. Init fills only colObj1, colObj2 and
 * colWall; the other fields keep their default value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class ColorSkinManager : Singleton<ColorSkinManager>
    {
        private readonly List<ColorSkinSetting> MList = new List<ColorSkinSetting>();

        public void Init()
        {
            MList.Clear();

            SkinStruct[] skinStructs = Singleton<GameJson>.Instance.SkinJson;
            for (int i = 0; i < skinStructs.Length; i++)
            {
                ColorSkinSetting setting = new ColorSkinSetting
                {
                    colObj1 = new Color(skinStructs[i].colObj1[0]/255f,skinStructs[i].colObj1[1]/255f,skinStructs[i].colObj1[2]/255f),
                    colObj2 = new Color(skinStructs[i].colObj2[0]/255f,skinStructs[i].colObj2[1]/255f,skinStructs[i].colObj2[2]/255f),
                    colWall = new Color(skinStructs[i].colWall[0]/255f,skinStructs[i].colWall[1]/255f,skinStructs[i].colWall[2]/255f),
                };
                MList.Add(setting);
            }
        }

        public ColorSkinSetting GetSkin(int i)
        {
            if (MList.Count <= 0)
            {
                Init();
            }
            // The index wraps, so with 4 skins an index of 6 returns the skin at 2.
            return MList[i % MList.Count];
        }
    }

    public class ColorSkinSetting : Singleton<ColorSkinSetting>

    {
        /// <summary>
        /// colBG1, colBG2 and colBall are never set by ColorSkinManager.Init.
        /// </summary>
        public Color colBG1;
        public Color colBG2;
        public Color colWall;
        public Color colBall;
        public Color colObj1;
        public Color colObj2;
    }
}
