/*
 * Static date helpers: month names come from the invariant culture, so they stay English under any
 * locale, and a decade number maps to its ten years.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TimeLineControl
{
    public static class DataHelper
    {
        /// <summary>
        /// Month is 1-based; a value outside the calendar's range makes GetMonthName throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetNameOfMonth(int month)
        {
            return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
        }

        public static List<int> GetDecadesYearsForDecade(int decade)
        {
            // as ExtensionMethods.Decade counts: decade 201 is 2001 to 2010
            return Enumerable.Range((decade - 1) * 10 + 1, 10).ToList();
        }
    }
}
