/*
 * A task read from the API, adding its source type and an optional external id to the
 * attribute-based fields.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    [DebuggerDisplay("{Id} - {Name}")]
    public class Task : BaseAttributesModel
    {
        [JsonProperty("sourceType")]
        public string SourceType { get; set; }

        [JsonProperty("externalId")]
        public Guid? ExternalId { get; set; }
    }
}
