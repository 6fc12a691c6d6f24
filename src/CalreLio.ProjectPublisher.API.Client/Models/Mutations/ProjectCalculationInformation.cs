/*
 * Request body for a project calculation; an unset PercentComplete is still written, as null,
 * because no null handling is set.
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class ProjectCalculationInformation
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("PercentComplete")]
        public double? PercentComplete { get; set; }
    }
}
