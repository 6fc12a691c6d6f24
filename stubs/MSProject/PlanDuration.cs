// Stand-in for Microsoft Project: durations as MS Project keeps them (minutes) and shows them ("5 days", "3 edays").
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MSProjectStandIn
{
    public class PlanDuration
    {
        private static readonly Regex _durationText = new Regex("^\\s*(?<value>\\d+(\\.\\d+)?)\\s*(?<elapsed>e?)(?<unit>[a-z]+)\\s*\\??\\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Minutes per day, week and month are fixed here at 480, 2400 and 9600, whereas MS Project
        /// takes them from the project's hours-per-day, hours-per-week and days-per-month options.
        /// </summary>
        private static readonly (string[] Names, string Shown, int Minutes, int ElapsedMinutes)[] _units =
        {
            (new[] { "m", "min", "mins", "minute", "minutes" }, "min", 1, 1),
            (new[] { "h", "hr", "hrs", "hour", "hours" }, "hr", 60, 60),
            (new[] { "d", "dy", "day", "days" }, "day", 480, 1440),
            (new[] { "w", "wk", "wks", "week", "weeks" }, "wk", 2400, 10080),
            (new[] { "mo", "mon", "mons", "month", "months" }, "mon", 9600, 43200)
        };

        private PlanDuration(double value, string shown, bool elapsed, int minutes)
        {
            Value = value;
            Shown = shown;
            Elapsed = elapsed;
            Minutes = minutes;
        }

        public double Value { get; }

        public string Shown { get; }

        public bool Elapsed { get; }

        public int Minutes { get; }

        public static PlanDuration Zero(string unit) => Parse("0 " + unit);

        public static PlanDuration Parse(string text)
        {
            var match = _durationText.Match(text ?? string.Empty);
            var unitName = match.Groups["unit"].Value.ToLowerInvariant();
            var unit = _units.FirstOrDefault(u => u.Names.Contains(unitName));

            if (!match.Success || unit.Names == null)
            {
                throw new FormatException($"\"{text}\" is not a duration MS Project knows");
            }

            var value = double.Parse(match.Groups["value"].Value, CultureInfo.InvariantCulture);
            var elapsed = match.Groups["elapsed"].Value.Length > 0;

            return new PlanDuration(value, unit.Shown, elapsed, (int)Math.Round(value * (elapsed ? unit.ElapsedMinutes : unit.Minutes)));
        }

        public override string ToString()
        {
            return $"{Value.ToString(CultureInfo.InvariantCulture)} {(Elapsed ? "e" : string.Empty)}{Shown}{(Value == 1 ? string.Empty : "s")}";
        }
    }
}
