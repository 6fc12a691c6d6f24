/*
 * Builds, once and read-only, the catalogue of source task fields, the source-to-target type pairs
 * that may be joined, and the target baseline fields. The catalogue starts with named standard
 * fields and then adds the numbered families Text, Number, Flag, Date and Duration. Each numbered
 * field is named by its position in its id array. All and AllById hold the same SourceField
 * objects, so both views share instances.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CalreLio.ProjectPublisher.BL
{
    public static partial class TaskFields
    {
        /// <summary>
        /// Twenty ids, named Number1 to Number20 by array position. The ids are not consecutive, so
        /// reordering them would rename fields.
        /// </summary>
        private static readonly int[] _numberFieldIds = { 188743767, 188743768, 188743769, 188743770, 188743771, 188743982, 188743983, 188743984, 188743985, 188743986, 188743987, 188743988, 188743989, 188743990, 188743991, 188743992, 188743993, 188743994, 188743995, 188743996 };
        /// <summary>
        /// Twenty ids, named Flag1 to Flag20 by position.
        /// </summary>
        private static readonly int[] _flagFieldIds = { 188743752, 188743753, 188743754, 188743755, 188743756, 188743757, 188743758, 188743759, 188743760, 188743761, 188743972, 188743973, 188743974, 188743975, 188743976, 188743977, 188743978, 188743979, 188743980, 188743981 };
        /// <summary>
        /// Thirty ids, named Text1 to Text30 by position.
        /// </summary>
        private static readonly int[] _textFieldIds = { 188743731, 188743734, 188743737, 188743740, 188743743, 188743746, 188743747, 188743748, 188743749, 188743750, 188743997, 188743998, 188743999, 188744000, 188744001, 188744002, 188744003, 188744004, 188744005, 188744006, 188744007, 188744008, 188744009, 188744010, 188744011, 188744012, 188744013, 188744014, 188744015, 188744016 };
        /// <summary>
        /// Ten ids, named Duration1 to Duration10 by position.
        /// </summary>
        private static readonly int[] _durationFieldIds = { 188743783, 188743784, 188743785, 188743955, 188743956, 188743957, 188743958, 188743959, 188743960, 188743961 };
        /// <summary>
        /// Date fields use ten consecutive ids starting here, so Date1 is this value and Date10 is
        /// this value plus 9.
        /// </summary>
        private const int FirstDateFieldId = 188743945;

        /// <summary>
        /// Runs once before TaskFields is first used. If it throws, for example on a duplicate id,
        /// every later use of TaskFields fails with TypeInitializationException.
        /// </summary>
        static TaskFields()
        {
            // Name, Notes, WBS and Predecessors have no PropertyName; the other standard fields
            // carry one.
            var all = new List<SourceField>
            {
                Field(188743694, "Name", SourceFieldType.Text),
                Field(188743695, "Notes", SourceFieldType.TextMultiline),
                Field(188743696, "WBS", SourceFieldType.Text),
                Field(188743715, "Start", SourceFieldType.Date, "Start"),
                Field(188743716, "Finish", SourceFieldType.Date, "Finish"),
                Field(188743709, "Duration", SourceFieldType.Duration, "Duration"),
                Field(188743712, "% Complete", SourceFieldType.Number, "PercentComplete"),
                Field(188743680, "Work", SourceFieldType.Work, "Work"),
                Field(188743682, "Actual Work", SourceFieldType.Work, "ActualWork"),
                Field(188743684, "Remaining Work", SourceFieldType.Work, "RemainingWork"),
                Field(188743729, "Resource Names", SourceFieldType.Assignments, "Assignments"),
                Field(188743704, "Milestone", SourceFieldType.Flag, "Milestone"),
                Field(188743727, "Predecessors", SourceFieldType.Predecessors),
                Field(188743723, "Baseline Start", SourceFieldType.Date, "BaselineStart"),
                Field(188743724, "Baseline Finish", SourceFieldType.Date, "BaselineFinish"),
                Field(188743707, "Baseline Duration", SourceFieldType.Duration, "BaselineDuration"),
                Field(188743681, "Baseline Work", SourceFieldType.Work, "BaselineWork")
            };
            // Text fields get no PropertyName. For example, the third id becomes "Text3".
            all.AddRange(_textFieldIds.Select((id, i) => Field(id, $"Text{i + 1}", SourceFieldType.Text)));
            // Number, Flag, Date and Duration fields use their own name as PropertyName, so index
            // 0 here becomes Number1 with PropertyName "Number1".
            all.AddRange(_numberFieldIds.Select((id, i) => Field(id, $"Number{i + 1}", SourceFieldType.Number, $"Number{i + 1}")));
            all.AddRange(_flagFieldIds.Select((id, i) => Field(id, $"Flag{i + 1}", SourceFieldType.Flag, $"Flag{i + 1}")));
            // i runs from 0 to 9, so the ids range from FirstDateFieldId to FirstDateFieldId + 9.
            all.AddRange(Enumerable.Range(0, 10).Select(i => Field(FirstDateFieldId + i, $"Date{i + 1}", SourceFieldType.Date, $"Date{i + 1}")));
            all.AddRange(_durationFieldIds.Select((id, i) => Field(id, $"Duration{i + 1}", SourceFieldType.Duration, $"Duration{i + 1}")));

            // All keeps the order in which fields were added: standard fields first, then Text,
            // Number, Flag, Date and Duration.
            All = all.AsReadOnly();
            // ToDictionary throws on a duplicate key, so every id across the list and the arrays
            // must be unique.
            AllById = new ReadOnlyDictionary<int, SourceField>(all.ToDictionary(f => f.Id));

            // Text can go to most target types but not to Flag, Assignments or Predecessor. Date
            // goes only to the three date types. Flag goes only to Text or Flag. Assignments and
            // Predecessors each have one allowed target.
            AvailableTypeMatches = new List<(SourceFieldType From, TargetFieldType To)>
            {
                (SourceFieldType.Date, TargetFieldType.Date),
                (SourceFieldType.Text, TargetFieldType.Date),
                (SourceFieldType.Date, TargetFieldType.DateTime),
                (SourceFieldType.Text, TargetFieldType.DateTime),
                (SourceFieldType.Date, TargetFieldType.UniversalDateTime),
                (SourceFieldType.Text, TargetFieldType.UniversalDateTime),
                (SourceFieldType.Number, TargetFieldType.Integer),
                (SourceFieldType.Duration, TargetFieldType.Integer),
                (SourceFieldType.Work, TargetFieldType.Integer),
                (SourceFieldType.Text, TargetFieldType.Integer),
                (SourceFieldType.Number, TargetFieldType.Decimal),
                (SourceFieldType.Duration, TargetFieldType.Decimal),
                (SourceFieldType.Work, TargetFieldType.Decimal),
                (SourceFieldType.Text, TargetFieldType.Decimal),
                (SourceFieldType.Duration, TargetFieldType.Duration),
                (SourceFieldType.Text, TargetFieldType.Duration),
                (SourceFieldType.Work, TargetFieldType.Work),
                (SourceFieldType.Text, TargetFieldType.Work),
                (SourceFieldType.Assignments, TargetFieldType.Assignments),
                (SourceFieldType.Text, TargetFieldType.Tags),
                (SourceFieldType.Number, TargetFieldType.Tags),
                (SourceFieldType.Text, TargetFieldType.Text),
                (SourceFieldType.TextMultiline, TargetFieldType.Text),
                (SourceFieldType.Number, TargetFieldType.Text),
                (SourceFieldType.Flag, TargetFieldType.Text),
                (SourceFieldType.Text, TargetFieldType.TextMultiline),
                (SourceFieldType.TextMultiline, TargetFieldType.TextMultiline),
                (SourceFieldType.Flag, TargetFieldType.Flag),
                (SourceFieldType.Text, TargetFieldType.Hyperlink),
                (SourceFieldType.Predecessors, TargetFieldType.Predecessor)
            }.AsReadOnly();

            // Five fixed baseline targets keyed by the TargetBaseline constants; they have no
            // options or numeric limits.
            TargetBaselineFields = new List<TargetField>
            {
                new TargetField { Key = TargetBaselineStartField, Label = "Baseline Start Date", Type = TargetFieldType.Date },
                new TargetField { Key = TargetBaselineDueField, Label = "Baseline Due Date", Type = TargetFieldType.Date },
                new TargetField { Key = TargetBaselineDurationField, Label = "Baseline Duration", Type = TargetFieldType.Duration },
                new TargetField { Key = TargetBaselineEffortField, Label = "Baseline Effort", Type = TargetFieldType.Work },
                new TargetField { Key = TargetBaselineEstimateField, Label = "Baseline Original Estimate", Type = TargetFieldType.Work }
            }.AsReadOnly();
        }

        /// <summary>
        /// propertyName defaults to null, which is how the Text fields and some standard fields end
        /// up without one.
        /// </summary>
        private static SourceField Field(int id, string name, SourceFieldType type, string propertyName = null)
        {
            return new SourceField { Id = id, Name = name, Type = type, PropertyName = propertyName };
        }
    }
}
