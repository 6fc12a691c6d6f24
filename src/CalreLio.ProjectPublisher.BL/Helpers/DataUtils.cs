/*
 * Parses duration text made of a number and a unit into working time, counting 8 hours a day, 5
 * days a week and 20 days a month. The number must use '.' as its decimal mark whatever the
 * culture. A null or empty string, a negative number, or an unknown unit gives false with
 * TimeSpan.Zero.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CalreLio.ProjectPublisher.BL.Helpers
{
    public static class DataUtils
    {
        private const double HoursPerDay = 8;
        private const double DaysPerWeek = 5;
        private const double DaysPerMonth = 20;

        /// <summary>
        /// The pattern is digits with an optional fraction, optional spaces, letters, and an
        /// optional trailing '?' that is ignored. It ignores case, so "3D" works like "3d".
        /// </summary>
        private static readonly Regex _regexDuration = new Regex(
            "^(?<number>\\d+(\\.\\d+)?)\\s*(?<unit>[a-z]+)\\??$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Converts MS Project duration text ("3d", "2 wks", "4.5 hours", "90 mins") to working time.
        /// </summary>
        public static bool DurationStringToTimeSpan(string duration, out TimeSpan timeSpan)
        {
            // The output is set first, so every false return leaves TimeSpan.Zero.
            timeSpan = TimeSpan.Zero;
            // A null string is matched as empty and fails.
            var match = _regexDuration.Match(duration ?? string.Empty);

            if (!match.Success)
            {
                return false;
            }

            // The regex ensures this parse succeeds; InvariantCulture keeps "4.5" as four and a
            // half in cultures that use a comma.
            var number = double.Parse(match.Groups["number"].Value, CultureInfo.InvariantCulture);
            double hours;

            switch (match.Groups["unit"].Value.ToLowerInvariant())
            {
                case "m":
                case "min":
                case "mins":
                case "minute":
                case "minutes":
                    // "90 mins" gives 1.5 hours.
                    hours = number / 60;
                    break;
                case "h":
                case "hr":
                case "hrs":
                case "hour":
                case "hours":
                    hours = number;
                    break;
                case "d":
                case "dy":
                case "day":
                case "days":
                    // "3d" gives 24 hours.
                    hours = number * HoursPerDay;
                    break;
                case "w":
                case "wk":
                case "wks":
                case "week":
                case "weeks":
                    // "2 wks" gives 2 × 8 × 5 = 80 hours.
                    hours = number * HoursPerDay * DaysPerWeek;
                    break;
                case "mo":
                case "mon":
                case "mons":
                case "month":
                case "months":
                    // "1mo" gives 1 × 8 × 20 = 160 hours.
                    hours = number * HoursPerDay * DaysPerMonth;
                    break;
                default:
                    // Letters outside these lists, such as the elapsed unit "ed" in "3ed", return
                    // false.
                    return false;
            }

            // TimeSpan.FromHours throws OverflowException if the number is too large for TimeSpan.
            timeSpan = TimeSpan.FromHours(hours);
            return true;
        }
    }
}
