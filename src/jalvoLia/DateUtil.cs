/*
 * Date helpers: a same-calendar-day test, an hour of today as a DateTime, and an offset in days.
 */
using UnityEngine;
using System;

namespace jalvoLia
{
	class DateUtil :Singleton<DateUtil>
	{
		public DateUtil()
		{
		}

        public bool IsSameDay(DateTime d1,DateTime d2)
        {
            if(d1.Year == d2.Year&&d1.Month==d2.Month&& d1.Day==d2.Day)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Below zero gives today's midnight, and 24 or more gives tomorrow's midnight, so 30 gives
        /// the same result as 24; otherwise 5 gives 05:00 today.
        /// </summary>
        public DateTime parseDateTimeByHour(int hour)
        {
            DateTime date = DateTime.Today;
            if(hour<0)
            {
                return date;
            }
            
            if(hour>=24)
            {
                return date.AddDays(1);
            }

            return date.AddHours(hour);
        }

        public DateTime parseDateTimeByDay(DateTime d,int day)
        {
            
            return d.AddDays(day);
        }
    }
}
