/*
 * Holds the API address and the OData address read from an instances response.
 */
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class ApiInstance
    {
        [JsonProperty("apiUrl")]
        public string ApiUrl { get; set; }

        [JsonProperty("oDataUrl")]
        public string OdataUrl { get; set; }
    }
}
