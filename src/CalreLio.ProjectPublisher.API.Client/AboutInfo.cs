/*
 * Holds the version string read from the JSON property "version".
 */
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client;

public class AboutInfo
{
    [JsonProperty("version")]
    public string Version { get; set; }
}
