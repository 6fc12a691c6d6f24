/*
 * Request body for a new resource; Name and Email are stored under matching attribute keys and
 * sent inside "attributes".
 */
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class ResourceCreationInformation : BaseMutation
    {
        [JsonIgnore]
        public string Name
        {
            get => GetAttribute<string>("Name");
            set => Attributes["Name"] = value;
        }

        [JsonIgnore]
        public string Email
        {
            get => GetAttribute<string>("Email");
            set => Attributes["Email"] = value;
        }
    }
}
