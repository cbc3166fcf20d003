/*
 * Static helpers for the game: converting numbers to and from short unit-suffixed strings,
 * comparing and subtracting Unit values held as a value plus a power-of-ten exponent, resetting
 * transforms, DOTween slide and number-roll helpers, and formatting times and timestamps. The two
 * dictionaries map each suffix letter to its exponent and back, in steps of 3 from 0 to 27.
 * Lookups with any other exponent throw KeyNotFoundException.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace jalvoLia
{
    public static class GameUtils
    {

        static Dictionary<string, int> _unitDic = new Dictionary<string, int>()
    {
        { string.Empty,0 },
        { "K", 3},
        {"M",6},
        {"B",9},
        {"T",12},
        {"P",15},
        {"E",18},
        {"Z",21},
        {"Y",24},
        { "S",27}
    };

        /// <summary>
        /// Inverse of _unitDic; the two must be kept in step.
        /// </summary>
        static Dictionary<int, string> _numberDic = new Dictionary<int, string>()
    {
        {0,string.Empty},
        {3,"K"},
        {6,"M"},
        {9,"B"},
        {12,"T"},
        {15,"P"},
        {18,"E"},
        {21,"Z"},
        {24,"Y"},
        {27,"S"}
    };

        /// <summary>
        /// 初始化节点
        /// </summary>
        public static void InitTranLocal(Transform tran)
        {
            tran.localPosition = new Vector3(0f, 0.003f, 0f);
            tran.localScale = Vector3.one;
            tran.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// 字符串量单位（K，M，B，T，P，E，Z，Y，S），转换成浮点数
        /// 注意：不识别小写
        /// </summary>
        public static float UnitToFloat(string valueStr)
        {
            // Empty input gives endIndex -1 and Substring throws. Example: "2.5K" takes K and
            // parses "2.5", giving 2.5 × 10^3 = 2500; "250" ends in a digit, so the whole string
            // is parsed with exponent 0.
            int endIndex = valueStr.Length - 1;
            string unitChar = valueStr.Substring(endIndex, 1);
            string numberChar;
            if (!_unitDic.ContainsKey(unitChar))
            {
                unitChar = string.Empty;
                numberChar = valueStr;
            }
            else
            {
                numberChar = valueStr.Substring(0, endIndex);
            }
            int value = _unitDic[unitChar];
            // float.Parse follows the current culture, so the decimal separator depends on it.
            return float.Parse(numberChar) * Mathf.Pow(10,value);
        }

        /// <summary>
        /// 浮点数转换成 带量词的字符（K，M，B，T，P，E，Z，Y，S）
        /// </summary>
        public static string FloatToUnit(float value)
        {
            string temp = value.ToString();
            int key;
            // Large floats print in scientific form such as 1.5E+10; the last two characters give
            // the exponent, rounded down to a multiple of 3, so this yields key 9, B, and 15B.
            if (temp.Contains("E"))
            {
                int exponent = int.Parse(value.ToString().Substring(value.ToString().Length - 2, 2));
                key = (exponent / 3) * 3;
            }
            else
            {
                // Floors first so the digit count ignores the fraction; e.g. 123456 has 6 digits,
                // key 3, 123.456, shown as 123.4K.
                value = Mathf.Floor(value);
                key = ((value.ToString().Length - 1) / 3) * 3; // 对结果进行分组，长度为 1 ~ 3 的分为 0，4 ~ 6 的分为 3，以 3 递增
            }
            string unit = _numberDic[key]; // 获取实际单位
            float newValue = value / Mathf.Pow(10,key);
            // Whole results print with no decimals, e.g. 2000 gives 2K.
            bool isRound = newValue % 1 == 0;  // 是否是整数，如果是则不用保留一位小数
            if (isRound)
            {
                temp = newValue + unit;
            }
            else
            {
                // Truncates rather than rounds to one decimal, so 1999 gives 1.9K, not 2.0K.
                temp = (Mathf.Floor(newValue * 10) / 10).ToString("F1") + unit;
            }
            return temp;
        }

        /// <summary>
        /// Compares exponents first and Values only when exponents match, so 2K ranks above 999
        /// whatever the Values.
        /// </summary>
        public static int Compare(Unit a, Unit b)
        {
            if (a.Number > b.Number)
            {
                return 1;
            }
            else if (a.Number < b.Number)
            {
                return -1;
            }
            else
            {
                if (a.Value > b.Value) return 1;
                else if (a.Value < b.Value) return -1;
                else return 0;
            }
        }

        /// <summary>
        /// Computes a minus b: the smaller operand is scaled into the larger one's unit, the
        /// difference is rounded, and the sign is carried in Value.
        /// </summary>
        public static Unit UnitSub(Unit a, Unit b)
        {
            Unit result = new Unit();
            int judge = Compare(a, b);
            if (judge == 0)
            {
                result.Value = 0;
                result.Name = string.Empty;
                result.Number = 0;
                return result;
            }

            float newValue = 0f;
            int index = 0;
            int sign = 0;    // 正负，结果为 -1（负数）；结果为 1（正数）
            if (judge == 1)
            {
                index = a.Number;
                sign = 1;
                // Example: 2K − 500 scales 500 by 10^-3 to 0.5, giving 1.5 at exponent 3.
                newValue = a.Value - b.Value * Mathf.Pow(10, b.Number - a.Number);
            }
            else
            {
                index = b.Number;
                sign = -1;
                newValue = b.Value - a.Value * Mathf.Pow(10, a.Number - b.Number);
            }

            // 如果计算结果为小于 1 的小数，则降一级单位
            float coefficient = Mathf.Pow(10, index);
            // Rounds to as many decimals as the exponent, so at exponent 3 three decimals remain.
            newValue = Mathf.Round(newValue * coefficient) / coefficient;
            // 1K - 999 gives 0.001K, which becomes 1 at unit 0. At unit 0 there is no lower unit,
            // so a result below 1 stays there.
            if (newValue < 1 && index > 0)
            {
                // Multiplies by 1000 because neighbouring units are three powers of ten apart;
                // e.g. 0.5K becomes 500 at exponent 0.
                result.Value = newValue * 1000 * sign;
                index -= 3;
                result.Number = index;
                result.Name = _numberDic[index];
                return result;
            }

            result.Value = newValue * sign;
            result.Number = index;
            result.Name = _numberDic[index];

            return result;
        }

        /// <summary>
        /// 将transform的属性拉成一样的
        /// </summary>
        /// <param name="tran"></param>
        public static void SetTranOrigin(this Transform tran)
        {
            tran.localPosition = Vector3.zero;
            // Rotation is reset in world space, while position and scale are local.
            tran.rotation = Quaternion.identity;
            tran.localScale = Vector3.one;
        }

        /// <summary>
        /// 锚拉至RectTransform全扩展
        /// </summary>
        /// <param name="tran"></param>
        public static void SetUIStretch(this Transform tran)
        {
            // A plain Transform casts to null and the next line throws.
            RectTransform rect = tran as RectTransform;
            rect.offsetMax = Vector2.zero;
            rect.offsetMin = Vector2.zero;
        }

        /// <summary>
        /// 获取方向，-1，或者1
        /// </summary>
        public static int GetDir(int index)
        {
            //这个方法改动时请考虑和下面方法配合使用
            return -2 * index + 1;
        }

        /// <summary>
        /// Maps 0 to 1 and 1 to -1; other inputs fall on the same line, e.g. 0.5 gives 0.
        /// </summary>
        public static float GetDir(float index)
        {
            //这个方法改动时请考虑和下面方法配合使用
            return -2f * index + 1f;
        }

        public static int HitCountParse(float value)
        {
            // Rounds up and clamps negatives to 0, e.g. 2.1 gives 3 and -1.5 gives 0.
            int temp = Mathf.CeilToInt(value);
            return temp < 0 ? 0 : temp;
        }

        public static string CoinParse(int value)
        {
            // Thresholds are strict, so exactly 1000 prints "1000" while 1001 prints "1.0K".
            if (value > 10000000)
            {
                return string.Format("{0:f1}Y", value / 10000000f);
            }
            else if (value > 1000000)
            {
                return string.Format("{0:f1}M", value / 1000000f);
            }
            if (value > 1000)
            {
                return string.Format("{0:f1}K", value / 1000f);
            }
            else
            {
                return value.ToString();
            }
        }

        public static Tweener SetDOAnchorPosIn(RectTransform tran, float x, float y, float time, float delay)
        {
            // Shifts the rect by (x, y) at once, then tweens it back to its old position so it
            // slides in from that offset.
            Vector2 origin = tran.anchoredPosition;
            tran.anchoredPosition += new Vector2(x, y);
            return tran.DOAnchorPos(origin, time).SetDelay(delay).SetEase(Ease.OutBack).SetAutoKill(true);
        }

        public static Tweener SetDOAnchorPosOut(RectTransform tran, float x, float y, float time, float delay)
        {
            // Unlike the In version, x and y are the absolute target position, not an offset.
            return tran.DOAnchorPos(new Vector2(x, y), time).SetDelay(delay).SetEase(Ease.OutBack).SetAutoKill(true);
        }

        public static string ParseMillisecond(int millisecond)
        { // 00:00
            // Shows seconds and hundredths, e.g. 12345 gives "12:34"; seconds do not wrap at 60.
            int sec = millisecond / 1000;
            int mil = (millisecond % 1000) / 10;

            string result = string.Empty;
            if (sec < 10)
            {
                result += "0";
            }
            result += sec + ":";
            if (mil < 10)
            {
                result += "0";
            }
            result += mil;

            return result;
        }

        public static string ParseSecondToHHMM(int scenond)
        {
            // Minutes are the remainder after whole hours, e.g. 3725 gives 01:02; seconds are
            // dropped.
            int hour = scenond / 3600;
            int minute = scenond / 60 - hour * 60;
            if (hour < 0) hour = 0;
            if (minute < 0) minute = 0;

            return string.Format("{0}:{1}", string.Format("{0:d2}", hour), string.Format("{0:d2}", minute));
        }

        public static string ParseSecondToHHMMSS(int scenond)
        {
            int hour = scenond / 3600;
            int minute = scenond / 60 - hour * 60;
            // E.g. 3725 gives 01:02:05; any negative input ends as 00:00:00 after the clamps.
            int second = scenond - minute * 60 - hour * 3600;

            if (hour < 0) hour = 0;
            if (minute < 0) minute = 0;
            if (second < 0) second = 0;

            return string.Format("{0}:{1}:{2}", string.Format("{0:d2}", hour), string.Format("{0:d2}", minute), string.Format("{0:d2}", second));
        }

        /// <summary>
        /// 滚动数字
        /// </summary>
        public static void RollNumber(float oldValue, float newValue, float duration, DOSetter<float> callback)
        {
            Sequence sequence = DOTween.Sequence();
            // With autokill on, DOTween frees the sequence once it has finished.
            sequence.SetAutoKill(true);

            // The setter receives each interpolated value from oldValue to newValue over duration
            // seconds; the sequence is not returned, so callers cannot stop it.
            sequence.Append(DOTween.To(callback, oldValue, newValue, duration));
        }

        public static void DebugLogArr(int[] arr, string separator = " | ")
        {
            // Null prints nothing; each element is followed by the separator, the last one too.
            if (arr == null) return;
            var sb = new StringBuilder();
            for (int i = 0; i < arr.Length; i++)
            {
                sb.Append(arr[i]);
                sb.Append(separator);
            }
            Debug.Log(sb.ToString());
        }

        public static long GetTimestamp(DateTime time)
        {
            // 621355968000000000 is the tick count of the Unix epoch and 10000 ticks make a
            // millisecond, so this gives Unix time in milliseconds.
            return (time.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        }

        public static bool IsArryNullOrEmpty<T>(T[] arry)
        {
            return arry == null || arry.Length == 0;
        }

        public static DateTime GetTargetTime(int day, int hour)
        {
            DateTime time = DateTime.Now.AddDays(day);
            // Keeps the date of now plus day and sets the hour with zero minutes and seconds; an
            // hour outside 0 to 23 throws.
            return new DateTime(time.Year, time.Month, time.Day, hour, 0, 0);
        }

        public static DateTime GetTargetTimeTick(int day)
        {
            DateTime time = DateTime.Now.AddDays(day);
            // Same moment as now plus day, with the fraction of a second dropped.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }



        //创建一个UI灰度图的Material实例
        public static Material GetGrayMaterial()
        {
            // Each call creates a new Material that the caller owns.
            Material mat = new Material(Shader.Find("FenviLio/UIGray"));
            mat.name = "UIGray";
            return mat;
        }

        /// <summary>
        /// 获取时间间隔，如时间差为负值，则说明已经过了ticks时间
        /// </summary>
        public static TimeSpan GetTimeSpan(long ticks)
        {
            // ticks are DateTime ticks, not Unix time, and are compared with local now.
            DateTime end = new DateTime(ticks);
            TimeSpan span = end - DateTime.Now;//时间差
            return span;
        }

        /// <summary>
        /// 小于1天时返回时和分，否则返回天和时
        /// </summary>
        public static string GetTimeUnixDate(long ticks)
        {
            TimeSpan span = GetTimeSpan(ticks);
            string timeStr = string.Empty;
            // Under a day shows hours and minutes, e.g. "1h 5m "; a past time has Days of 0 or
            // less and prints negative hours and minutes, e.g. "0h -30m ".
            if (span.Days <= 0)
            {
                timeStr = span.Hours + "h " + span.Minutes + "m ";
            }
            else
            {
                timeStr = span.Days + "d " + span.Hours + "h";
            }
            return timeStr;
        }
    }
}
