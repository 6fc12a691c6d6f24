/*
 * Tenant details; ApiUrl is excluded from JSON, so any value it has is set in code.
 */
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class TenantInfo
    {
        public string Tenant { get; set; }

        public string Region { get; set; }

        public string WebUrl { get; set; }

        [JsonIgnore]
        public string ApiUrl { get; set; }
    }
}
