/*
 * Request body for changing a project's start and finish dates.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class ProjectUpdateInformation : BaseMutation
    {
        [JsonIgnore]
        public DateTime? StartDate
        {
            get => GetAttribute<DateTime?>("StartDate");
            set => Attributes["StartDate"] = value;
        }

        [JsonIgnore]
        public DateTime? FinishDate
        {
            get => GetAttribute<DateTime?>("FinishDate");
            set => Attributes["FinishDate"] = value;
        }

        /// <summary>
        /// Overrides only to rename the JSON key: the same attribute dictionary is sent as
        /// "updates" instead of "attributes", and a date set to null is still sent with a null
        /// value.
        /// </summary>
        [JsonProperty("updates")]
        public override Dictionary<string, object> Attributes { get => base.Attributes; }
    }
}
