/*
 * Request body for a new key date; Name and AssignedTo are stored under the "Name" and
 * "AssignedTo" attribute keys, so they are sent inside "attributes" rather than as top-level
 * fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class KeyDateCreationInformation : BaseMutation
    {
        [JsonIgnore]
        public string Name
        {
            get => GetAttribute<string>("Name");
            set => Attributes["Name"] = value;
        }


        [JsonIgnore]
        public List<AssignmentCreationInformation> AssignedTo
        {
            get => GetAttribute<List<AssignmentCreationInformation>>("AssignedTo");
            set => Attributes["AssignedTo"] = value;
        }
    }
}
