/*
 * Replaces the predecessor list of one task; the task id is sent as "id" and the list starts out
 * empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class TaskPredecessorsUpdateInformation
    {
        [JsonProperty("id")]
        public Guid TaskId { get; set; }

        [JsonProperty("predecessor")]
        public List<PredecessorCreationInfo> Predecessors { get; set; } = new();
    }
}
