/*
 * Request body for a new project; name, description and dates are kept as attribute entries and
 * sent inside "attributes".
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class ProjectCreationInformation : BaseMutation
    {
        [JsonIgnore]
        public string Name
        {
            get => GetAttribute<string>("Name");
            set => Attributes["Name"] = value;
        }

        [JsonIgnore]
        public string Description
        {
            get => GetAttribute<string>("Description");
            set => Attributes["Description"] = value;
        }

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
        /// Write-only: the manager id is stored as a one-element array of objects with an "id"
        /// member, so it serializes as a list like [{"id": ...}] and cannot be read back through
        /// this class.
        /// </summary>
        [JsonIgnore]
        public Guid Manager
        {
            set  => Attributes["Manager"] = new[] { new { id = value } };
        }
    }
}
