/*
 * An API token's metadata: its name, its expiration date kept as the raw string, and its list of
 * scopes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class Token : BaseModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("scopes")]
        public List<string> Scopes { get; set; }
    }
}
