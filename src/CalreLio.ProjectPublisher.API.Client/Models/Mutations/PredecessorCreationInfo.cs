/*
 * One predecessor link to a task by id and name, with an integer lag and a type that stays
 * "FinishToStart" unless set.
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class PredecessorCreationInfo
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("lag")]
        public int Lag { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; } = "FinishToStart";
    }
}
