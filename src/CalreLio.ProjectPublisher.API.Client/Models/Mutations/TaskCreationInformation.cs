/*
 * Request body for one task in a bulk create; id, parent id, task type and effort flag are
 * top-level JSON fields, while name, type, assignments and predecessors travel inside
 * "attributes".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class TaskCreationInformation : BaseMutation
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Not marked to ignore nulls, so a root task is sent with "parentId": null.
        /// </summary>
        [JsonProperty("parentId")]
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Written as the enum member name, and omitted entirely when null.
        /// </summary>
        [JsonProperty("taskType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public TargetTaskType? TaskType { get; set; }

        [JsonProperty("effortDriven", NullValueHandling = NullValueHandling.Ignore)]
        public bool? EffortDriven { get; set; }

        [JsonIgnore]
        public string Name
        {
            get => GetAttribute<string>("Name");
            set => Attributes["Name"] = value;
        }

        [JsonIgnore]
        public string Type
        {
            get => GetAttribute<string>("Type");
            set => Attributes["Type"] = value;
        }

        [JsonIgnore]
        public List<AssignmentCreationInformation> AssignedTo
        {
            get => GetAttribute<List<AssignmentCreationInformation>>("AssignedTo");
            set => Attributes["AssignedTo"] = value;
        }

        /// <summary>
        /// The property is plural but the attribute key is "Predecessor", the same key
        /// TaskUpdateInformation uses.
        /// </summary>
        [JsonIgnore]
        public List<PredecessorCreationInfo> Predecessors
        {
            get => GetAttribute<List<PredecessorCreationInfo>>("Predecessor");
            set => Attributes["Predecessor"] = value;
        }
    }
}
