// Stand-in for Microsoft Project: a task row of the plan, read from its plan file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json.Linq;

namespace MSProjectStandIn
{
    public partial class PlanTask : Task
    {
        private const string DateFormat = "M/d/yy h:mm tt";

        private readonly JObject _fields;
        private readonly PlanDuration _duration;

        public PlanTask(JObject row, int id, string guid)
        {
            ID = id;
            UniqueID = (int?)row["uniqueId"] ?? id;
            Guid = guid;
            Name = (string)row["name"];
            OutlineLevel = (short?)row["outlineLevel"] ?? 1;
            Subproject = (string)row["subproject"];
            Start = (DateTime?)row["start"];
            Finish = (DateTime?)row["finish"];
            _duration = PlanDuration.Parse((string)row["duration"] ?? "0 days");
            Work = WorkMinutes(row["work"]);
            ActualWork = WorkMinutes(row["actualWork"]);
            PercentComplete = (int?)row["percentComplete"];
            Milestone = (bool?)row["milestone"] ?? false;
            Active = (bool?)row["active"] ?? true;
            Type = "fixedUnits".Equals((string)row["type"], StringComparison.OrdinalIgnoreCase) ? PjTaskFixedType.pjFixedUnits
                : "fixedWork".Equals((string)row["type"], StringComparison.OrdinalIgnoreCase) ? PjTaskFixedType.pjFixedWork
                : PjTaskFixedType.pjFixedDuration;
            EffortDriven = (bool?)row["effortDriven"] ?? false;
            Predecessors = (string)row["predecessors"] ?? string.Empty;
            _fields = (JObject)row["fields"] ?? new JObject();
            BaselineStart = (object)(DateTime?)row["baselineStart"] ?? "NA";
            BaselineFinish = (object)(DateTime?)row["baselineFinish"] ?? "NA";
            BaselineDuration = PlanDuration.Parse((string)row["baselineDuration"] ?? "0 days").Minutes;
            BaselineWork = WorkMinutes(row["baselineWork"]);
        }

        public string Name { get; set; }

        public int ID { get; }

        public string Subproject { get; set; }

        public dynamic PercentComplete { get; set; }

        public dynamic Start { get; set; }

        public dynamic Finish { get; set; }

        public short OutlineLevel { get; set; }

        public int UniqueID { get; }

        public dynamic Summary => Children.Count > 0;

        public PjTaskFixedType Type { get; set; }

        public object EffortDriven { get; set; }

        public Tasks PredecessorTasks { get; private set; }

        public Assignments Assignments => new PlanList<Assignment>(AssignmentList);

        public Task OutlineParent { get; set; }

        public Resources Resources => new PlanList<Resource>(AssignmentList.Select(a => a.Resource));

        public string Predecessors { get; set; }

        public string Guid { get; }

        public dynamic Active { get; set; }

        public string StartText
        {
            // The date text uses one fixed pattern and the invariant culture, whereas Microsoft
            // Project formats dates by its date format option.
            get => Start is DateTime start ? start.ToString(DateFormat, CultureInfo.InvariantCulture) : string.Empty;
            set => Start = DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        public string FinishText
        {
            get => Finish is DateTime finish ? finish.ToString(DateFormat, CultureInfo.InvariantCulture) : string.Empty;
            set => Finish = DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        public object Duration => _duration.Minutes;

        public object Work { get; private set; }

        public object ActualWork { get; }

        public object RemainingWork => (double)Work - (double)ActualWork;

        public object Milestone { get; }

        public object BaselineStart { get; }

        public object BaselineFinish { get; }

        public object BaselineDuration { get; }

        public object BaselineWork { get; }

        public List<PlanTask> Children { get; } = new List<PlanTask>();

        public List<PlanAssignment> AssignmentList { get; } = new List<PlanAssignment>();

        public void Link(IList<PlanTask> rows, Dictionary<string, string> aliases)
        {
            PredecessorTasks = new PlanTasks(Predecessors
                .Split(new[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => new string(p.Trim().TakeWhile(char.IsDigit).ToArray()))
                .Select(p => rows.FirstOrDefault(t => t?.ID.ToString() == p) ?? throw new FormatException($"Task {Name}: predecessor \"{p}\" is not a task row")));

            foreach (var field in _fields.Properties().ToList())
            {
                if (aliases.TryGetValue(field.Name, out var realName))
                {
                    _fields[realName] = field.Value;
                }
                else if (!PlanFields.IdByName.ContainsKey(field.Name))
                {
                    throw new FormatException($"Task {Name}: MS Project has no field \"{field.Name}\"");
                }
            }
        }

        public void RollUp()
        {
            if (Children.Count == 0)
            {
                PercentComplete = PercentComplete ?? 0;
                return;
            }

            Children.ForEach(c => c.RollUp());
            Start = Start ?? Children.Where(c => c.Start != null).Min(c => (DateTime?)c.Start);
            Finish = Finish ?? Children.Where(c => c.Finish != null).Max(c => (DateTime?)c.Finish);
            Work = Children.Sum(c => (double)c.Work);

            var minutes = Children.Sum(c => (int)c.Duration);
            PercentComplete = PercentComplete ?? (minutes == 0 ? 0 : (int)Math.Round(Children.Sum(c => (int)c.PercentComplete * (int)c.Duration) / (double)minutes));
        }

        public string GetField(PjField FieldID)
        {
            if (!PlanFields.NameById.TryGetValue((int)FieldID, out var name))
            {
                throw new ArgumentException($"The field {(int)FieldID} is not a task field");
            }

            switch (name)
            {
                case "Name":
                    return Name;
                case "Start":
                    return StartText;
                case "Finish":
                    return FinishText;
                case "Duration":
                    return _duration.ToString();
                case "% Complete":
                    return $"{PercentComplete}%";
                case "Work":
                case "Actual Work":
                case "Remaining Work":
                case "Baseline Work":
                    // Work always shows in hours here, whereas Microsoft Project shows it in the
                    // work unit chosen in its options.
                    return Hours((double)GetType().GetProperty(name.Replace(" ", string.Empty)).GetValue(this));
                case "Resource Names":
                    // Names are always joined with a comma here, whereas Microsoft Project uses
                    // the list separator of the regional settings.
                    return string.Join(",", AssignmentList.Select(a => a.Resource.Name + ((double)a.Units == 1 ? string.Empty : $"[{(double)a.Units * 100}%]")));
                case "Milestone":
                    return YesNo((bool)Milestone);
                case "Predecessors":
                    return Predecessors;
                case "Baseline Start":
                    return BaselineStart is DateTime baselineStart ? baselineStart.ToString(DateFormat, CultureInfo.InvariantCulture) : "NA";
                case "Baseline Finish":
                    return BaselineFinish is DateTime baselineFinish ? baselineFinish.ToString(DateFormat, CultureInfo.InvariantCulture) : "NA";
                case "Baseline Duration":
                    // Baseline minutes are converted at a fixed 480 per day, whereas Microsoft
                    // Project uses the project's hours-per-day option.
                    return PlanDuration.Parse($"{(int)BaselineDuration / 480.0} days").ToString();
            }

            var value = _fields[name];
            if (name.StartsWith("Flag"))
            {
                return YesNo((bool?)value ?? false);
            }

            if (name.StartsWith("Duration"))
            {
                return PlanDuration.Parse((string)value ?? "0 days").ToString();
            }

            if (name.StartsWith("Date"))
            {
                return value == null ? "NA" : ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            }

            return value == null ? string.Empty : Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);
        }

        private object Custom(string name)
        {
            var value = _fields[name];

            if (name.StartsWith("Number"))
            {
                return (double?)value ?? 0;
            }

            if (name.StartsWith("Flag"))
            {
                return (bool?)value ?? false;
            }

            if (name.StartsWith("Duration"))
            {
                return PlanDuration.Parse((string)value ?? "0 days").Minutes;
            }

            return (object)(DateTime?)value ?? "NA";
        }

        private static double WorkMinutes(JToken work)
        {
            return work == null ? 0 : PlanDuration.Parse((string)work).Minutes;
        }

        private static string Hours(double minutes)
        {
            return (minutes / 60).ToString(CultureInfo.InvariantCulture) + " hrs";
        }

        private static string YesNo(bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}
