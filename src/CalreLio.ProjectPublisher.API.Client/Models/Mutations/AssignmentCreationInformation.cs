/*
 * One assignment entry: the assigned id and optional units, which are left out of the JSON when
 * null.
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class AssignmentCreationInformation
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("units", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Units { get; set; }
    }
}
