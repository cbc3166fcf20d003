/*
 * Holds the player's settings and progress and mirrors each field into PlayerPrefs: Load methods
 * read the stored value, and Set and Save methods write it back. Setting CurScore also updates the
 * best score and refreshes the battle view. Setting GameVersionControlCode re-initialises the
 * camera.
 */
using UnityEngine;

namespace jalvoLia
{
    public class GameSettingPrefsData
    {
        public bool IsMusic = true;
        public bool IsShake = true;

        public int CurLevel = 0;
        /// <summary>
        /// Not persisted; only BestScore survives a restart.
        /// </summary>
        float _curScore;
        public float BestScore = 0;
        public float CurProgress = 0;
        public int _gameVersionControlCode = 0;

        public GameSettingPrefsData()
        {

        }

        //数据层级\n 小于1出现关卡1需要+1
        public int ActualNextLevel
        {
            get { return ActualLevel + 1; }
        }

        /// <summary>
        /// CurLevel is zero-based: CurLevel 0 gives ActualLevel 1 and ActualNextLevel 2.
        /// </summary>
        public int ActualLevel
        {
            get { return CurLevel + 1; }
        }

        public float CurScore
        {
            get
            {
                return _curScore;
            }
            set
            {
                _curScore = value;
                // Every assignment sends the refresh notification, even when the value is
                // unchanged.
                SetBestScore();
                ApplicationFacade.Instance.SendNotification("BATTLE_VIEW_REFRESH_SCORE");
            }
        }

        public void LoadBestScore()
        {
            BestScore = PlayerPrefs.GetFloat("BestScore", BestScore);
        }
        public void SetBestScore()
        {
            // Only a strictly higher score is saved and reported, so ties leave BestScore as it
            // is.
            if (CurScore > BestScore)
            {
                BestScore = CurScore;
                PlayerPrefs.SetFloat("BestScore", BestScore);
                UmConfigStackBall.Instance.BestRecord(BestScore);
            }
            
        }

        public void LoadCurLevel()
        {
            CurLevel = PlayerPrefs.GetInt("CurLevel", CurLevel);
        }
        
        public void CurLevelUpPass()
        {
            CurLevel++;
            PlayerPrefs.SetInt("CurLevel", CurLevel);
        }
        public void SetCurLevel(int level)
        {
            CurLevel = level;
            PlayerPrefs.SetInt("CurLevel", CurLevel);
        }

        public void LoadShakeState()
        {
            // Stored inverted: 0 means on, so a missing key leaves vibration on.
            IsShake = PlayerPrefs.GetInt("ShakeFlag", 0) == 0;
            VibrateUtil.SetIsVibrate(IsShake);
        }
        public void SetShakeState()
        {
            IsShake = !IsShake;
            SaveShakeState();
            VibrateUtil.SetIsVibrate(IsShake);
        }
        public void SaveShakeState()
        {
            PlayerPrefs.SetInt("ShakeFlag", IsShake ? 0 : 1);
        }

        public void LoadMusicState()
        {
            // Uses the same inverted storage as ShakeFlag, under the key IsMusice: 0 means on.
            IsMusic = PlayerPrefs.GetInt("IsMusice", 0) == 0;
        }
        public void SetMusicState()
        {
            IsMusic = !IsMusic;
            SaveMusicState();
        }
        public void SaveMusicState()
        {
            PlayerPrefs.SetInt("IsMusice", IsMusic ? 0 : 1);
        }

        public int GameVersionControlCode
        {
            get { return _gameVersionControlCode; }
            set
            {
                _gameVersionControlCode = value;
                PlayerPrefs.SetInt("GameVersionControlCode", _gameVersionControlCode);
                GameLogicControl.Instance.InitCamera();
            }
        }
        public void LoadGameVersionControlCode()
        {
            // Writes the field directly, bypassing the setter, so loading neither rewrites the key
            // nor calls InitCamera.
            _gameVersionControlCode = PlayerPrefs.GetInt("GameVersionControlCode", 0);
        }
    }
}
