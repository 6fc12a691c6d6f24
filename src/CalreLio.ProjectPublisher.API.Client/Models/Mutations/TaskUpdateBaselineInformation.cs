/*
 * Baseline values for one task; callers fill the get-only dictionary, which is sent as "baseline"
 * alongside "taskId".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class TaskUpdateBaselineInformation
    {
        [JsonProperty("taskId")]
        public Guid TaskId { get; set; }

        [JsonProperty("baseline")]
        public Dictionary<string, object> BaselineFields { get; } = new();
    }
}
