/*
 * Two link request bodies, one for a resource by id, email and display name, one for a project by
 * id and name; the JSON names are PascalCase, and the project name is sent as "FileName".
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class ResourceLinkCreationInformation
    {
        [JsonProperty("ResourceId")]
        public Guid ResourceId { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("DisplayName")]
        public string DisplayName { get; set; }
    }

    public class ProjectLinkCreationInformation
    {
        [JsonProperty("ProjectId")]
        public Guid ProjectId { get; set; }

        [JsonProperty("FileName")]
        public string ProjectName { get; set; }
    }
}
