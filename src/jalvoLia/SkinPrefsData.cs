/*
 * Keeps purchase states for 15 skins and the selected skin index, each in its own PlayerPrefs key.
 */
using UnityEngine;

namespace jalvoLia
{
    public class SkinPrefsData
    {
        public int[] buyStates;
        public int curPlayerSkin;

        public SkinPrefsData()
        {
            // Fixed size of 15; LoadBuyStates and the bounds checks all use buyStates.Length.
            buyStates = new int[15];
        }
  
        public void LoadCurPlayerSkin()
        {
            curPlayerSkin = PlayerPrefs.GetInt("CurPlayerSkin", 0);
        }
        public void SaveCurPlayerSkin(int index)
        {
            curPlayerSkin = index;
            PlayerPrefs.SetInt("CurPlayerSkin", index);
            // Each save also sends BATTLE_SETBALL.
            ApplicationFacade.Instance.SendNotification("BATTLE_SETBALL");
        }

        public void LoadBuyStates()
        {
            string key = "SkinBuyStates0";
            // Skin 0 defaults to 1 when unsaved; every other slot defaults to 0.
            buyStates[0] = PlayerPrefs.GetInt(key, 1);
            for(int i = 1; i < buyStates.Length; ++i)
            {
                key = "SkinBuyStates" + i;
                buyStates[i] = PlayerPrefs.GetInt(key);
            }
        }

        public void SaveBuyStates(int index, int state)
        {
            // Indexes of 15 or more are ignored here, and GetSkinBuyState reads them as 0.
            if(index >= buyStates.Length)
            {
                return;
            }
            buyStates[index] = state;
            PlayerPrefs.SetInt("SkinBuyStates" + index, state);
        }

        public int GetSkinBuyState(int index)
        {
            if (index >= buyStates.Length)
            {
                return 0;
            }
            return buyStates[index];
        }

    }
}
