/*
 * Gathers in one static place the fixed target field names and the read-only lookup tables used to
 * pair source task fields with target fields, by field id and by field type.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;


namespace CalreLio.ProjectPublisher.BL
{
    public static partial class TaskFields
    {
        /// <summary>
        /// Sentinel id that marks the absence of a valid source field.
        /// </summary>
        public const int InvalidSourceFieldId = -1;
        public const string TargetStartField = "StartDate";
        public const string TargetDueField = "DueDate";
        public const string TargetDurationField = "Duration";
        public const string TargetPredecessorField = "Predecessor";

        /// <summary>
        /// These baseline names are camelCase, unlike the PascalCase names above, so each string
        /// must be used exactly as written.
        /// </summary>
        public const string TargetBaselineStartField = "baselineStartDate";
        public const string TargetBaselineDueField = "baselineDueDate";
        public const string TargetBaselineDurationField = "baselineDuration";
        public const string TargetBaselineEffortField = "baselineEffort";
        public const string TargetBaselineEstimateField = "baselineOriginalEstimate";

        /// <summary>
        /// Source fields keyed by id, wrapped read-only so callers cannot add or remove entries.
        /// </summary>
        public static readonly ReadOnlyDictionary<int, SourceField> AllById;

        /// <summary>
        /// Each pair names a source field type that may be mapped onto the given target field type.
        /// </summary>
        public static readonly IReadOnlyList<(SourceFieldType From, TargetFieldType To)> AvailableTypeMatches;

        public static IReadOnlyList<TargetField> TargetBaselineFields
        {
            get;
        }

        public static IReadOnlyList<SourceField> All
        {
            get;
        }
    }
}
