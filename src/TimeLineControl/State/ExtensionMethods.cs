/*
 * Date helpers for grouping by decade and for month length, plus a sort by time.
 */
using System;
using System.Collections.Generic;

namespace TimeLineControl
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// For example, 1991 gives floor(199.1) + 1 = 200, and 2000 gives 200 with no increment, so
        /// 1991 to 2000 share decade 200.
        /// </summary>
        public static int Decade(this DateTime datetime)
        {
            int decade = (int)Math.Floor(datetime.Year / 10m);
            double rem = datetime.Year % 10;
            if (rem > 0) decade++;
            return decade;
        }

        public static int DaysOfMonth(this DateTime datetime)
        {
            DateTime nextFirstOfMonth = new DateTime(datetime.Year, datetime.Month, 1).AddMonths(1);
            DateTime lastDayOfMonth = nextFirstOfMonth.AddDays(-1);

            return lastDayOfMonth.Day;
        }

        public static List<ITimeLineItem> SortList(this List<ITimeLineItem> timeLineItems)
        {
            // Sorts in place and returns the same list.
            timeLineItems.Sort((t1, t2) => t1.ItemTime.CompareTo(t2.ItemTime));

            return timeLineItems;
        }
    }
}
