/*
 * Keeps VIP flags and a date string for the player: Init reads three flags and the date from
 * PlayerPrefs, and the flag setters write their value back before updating the field. Init must
 * run first, or the getters return defaults. VipStatus and VipDate are held only in memory once
 * set. GetTimeUnixDate turns a millisecond Unix timestamp string into a local date shifted by a
 * number of days.
 */
using System;
using jalvoLia;
using UnityEngine;


public class VipManager : Singleton<VipManager>
{

    public const int OPEN_MEMBER_VIEW_LEVEL = 30;
    private bool _vipStatus;
    private bool _vipShowView;
    private bool _isGotFreeDiamond;
    private bool _isCanFree;
    private string _vipDate;


    public void Init()
    {
        int showView = PlayerPrefs.GetInt("IsShowVIPView");
        _vipShowView = showView == 1 ? true : false;
        int gotFree = PlayerPrefs.GetInt("IsGotFreeDiamond");
        _isGotFreeDiamond = gotFree == 1 ? true : false;

        // Defaults to 1, so a player with no stored value starts with _isCanFree true.
        int isCanFree = PlayerPrefs.GetInt("IsCanFree",1);
        _isCanFree = (isCanFree == 1) ? true : false;

        _vipDate = PlayerPrefs.GetString("VipDate");
    }

    public bool VipCanFree
    {
        set
        {
            // One-way latch: once false, later sets are ignored, so the value can never go back to
            // true.
            if (_isCanFree)
            {
                PlayerPrefs.SetInt("IsCanFree", value ? 1 : 0);
                _isCanFree = value;
            }
        }
        get { return _isCanFree; }
    }

    public string VipDate
    {
        set
        {
            _vipDate = value;
        }
        get { return _vipDate;}
    }



    public bool VipStatus
    {
        set
        {
            _vipStatus = value;
        }
        get { return _vipStatus; }

    }

    public bool IsShowVipView 
    {
        set
        {
            PlayerPrefs.SetInt("IsShowVIPView", value ? 1 : 0);
            _vipShowView = value;

        }
        get { return _vipShowView; }
    }

    public bool IsGotFreeDiamond
    {
        set
        {
            PlayerPrefs.SetInt("IsGotFreeDiamond", value ? 1 : 0);
            _isGotFreeDiamond = value;
        }
        get { return _isGotFreeDiamond; }
    }


    public string GetTimeUnixDate(String timeStamp,int addSpanDay = 7)
    {
        // long.Parse throws on a null or non-numeric string. Example: "0" with the default 7 gives
        // 1970-01-08 where local time equals UTC.
        long milliseconds = long.Parse(timeStamp);
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime start = dtStart.AddMilliseconds(milliseconds).ToLocalTime();//给时间变量赋给定的值
        return start.AddDays(addSpanDay).ToString("yyyy-MM-dd");//设定时间格式
    }

}
