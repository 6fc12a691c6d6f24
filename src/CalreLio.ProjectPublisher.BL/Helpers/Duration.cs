/*
 * A lookup of MS Project elapsed-duration units keyed by locale id. Each full unit name maps to a
 * TimePeriod holding a coefficient and the shorter abbreviations.
 */
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Helpers
{
    public static class Duration
    {
        /// <summary>
        /// Both locale keys share this one dictionary instance, so a change here affects both. Per
        /// TimePeriod's rule, edays is 480/1440 = 1/3 (8 working hours of 24), eweeks is 2400/10080
        /// ≈ 0.238 and emonths is 9600/43200 ≈ 0.222.
        /// </summary>
        private static readonly Dictionary<string, TimePeriod?> _englishElapsedPeriods = new Dictionary<string, TimePeriod?>
        {
            ["emonths"] = new TimePeriod(9600.0 / 43200, "emon", "emo"),
            ["eweeks"] = new TimePeriod(2400.0 / 10080, "ewk", "ew"),
            ["edays"] = new TimePeriod(480.0 / 1440, "eday", "edy", "ed"),
            ["ehours"] = new TimePeriod(1, "ehr", "eh"),
            ["eminutes"] = new TimePeriod(1, "emin", "em")
        };

        /// <summary>
        /// Elapsed duration units by MS Project locale id, in the order they are to be matched.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, Dictionary<string, TimePeriod?>> TimePeriods = new Dictionary<int, Dictionary<string, TimePeriod?>>
        {
            [1033] = _englishElapsedPeriods,
            [2057] = _englishElapsedPeriods
        };
    }
}
