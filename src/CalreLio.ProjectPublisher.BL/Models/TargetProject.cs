/*
 * A target project with optional dates and source infos. ConnectedProjectId and FullName read from
 * the first source info whose Type equals ProjectSourceKeys.MppType, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetProject
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? FinishDate { get; set; }

        public List<TargetProjectSourceInfo> SourceInfos { get; set; }

        /// <summary>
        /// Guid.Empty when there is no such source info, the key is missing, or the stored text is
        /// not a Guid.
        /// </summary>
        public Guid ConnectedProjectId =>
            Guid.TryParse(GetMppFileData(ProjectSourceKeys.ProjectId), out var projectId) ? projectId : Guid.Empty;

        public string FullName
        {
            get
            {
                var fileName = GetMppFileData(ProjectSourceKeys.ProjectName);
                // Name "Plan" with file name "plan.mpp" gives "Plan (linked to plan.mpp)"; with no
                // file name, only Name is returned.
                return string.IsNullOrEmpty(fileName) ? Name : $"{Name} (linked to {fileName})";
            }
        }

        private string GetMppFileData(string key)
        {
            // Only the first matching source info counts; null SourceInfos, no match, null Data or
            // a missing key each give null.
            var data = SourceInfos?.FirstOrDefault(s => ProjectSourceKeys.MppType.Equals(s.Type, StringComparison.OrdinalIgnoreCase))?.Data;
            return data != null && data.TryGetValue(key, out var value) ? value : null;
        }
    }
}
