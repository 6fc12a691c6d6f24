/*
 * Patch body for one task whose attribute dictionary, holding for example the "Predecessor" list,
 * is sent under "updates" instead of "attributes" because of the override.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public class TaskUpdateInformation : BaseMutation
    {
        [JsonIgnore]
        public List<PredecessorCreationInfo> Predecessor
        {
            get => GetAttribute<List<PredecessorCreationInfo>>("Predecessor");
            set => Attributes["Predecessor"] = value;
        }

        [JsonProperty("updates")]
        public override Dictionary<string, object> Attributes { get => base.Attributes; }
    }
}
