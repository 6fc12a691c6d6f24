/*
 * The signed-in user's id, logon account, email and integrations from JSON; Token has no explicit
 * JSON name, so it binds by the serializer's default name matching.
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class User
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("logonAccount")]
        public string LogonAccount { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("integrations")]
        public PPMIntegrations Integrations { get; set; }

        public Token Token { get; set; }
    }
}
