using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    /// <summary>
    /// Data holds string pairs kept exactly as received; this model requires no particular keys.
    /// </summary>
    public class SourceInfo
    {
        /// <summary>
        /// Id of connection.
        /// </summary>
        [JsonProperty("connectionId")]
        public Guid ConnectionId { get; set; }

        /// <summary>
        /// Source type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Source data.
        /// </summary>
        [JsonProperty("data")]
        public Dictionary<string, string> Data { get; set; }
    }
}
