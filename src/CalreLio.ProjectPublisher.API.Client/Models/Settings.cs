/*
 * Settings read from the API, grouped under "global", which holds a culture name and a timezone as
 * plain strings; nothing here parses or validates them.
 */
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class Settings
    {
        /// <summary>
        /// Global settings.
        /// </summary>
        [JsonProperty("global")]
        public GlobalSettings Global { get; set; }
    }

    public class GlobalSettings
    {
        /// <summary>
        /// Culture.
        /// </summary>
        [JsonProperty("culture")]
        public string Culture { get; set; }

        /// <summary>
        /// Timezone.
        /// </summary>
        [JsonProperty("timezone")]
        public string Timezone { get; set; }
    }
}
