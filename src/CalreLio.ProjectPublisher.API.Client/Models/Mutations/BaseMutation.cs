/*
 * Base for request bodies that keep their values in one dictionary serialized as "attributes";
 * subclasses wrap its keys in typed properties, and reading a missing key returns the default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public abstract class BaseMutation
    {
        [JsonProperty("attributes")]
        public virtual Dictionary<string, object> Attributes { get; private set; } = new();

        protected T GetAttribute<T>(string attributeName, T defaultValue = default)
        {
            if (Attributes?.ContainsKey(attributeName) != true)
            {
                return defaultValue;
            }

            return (T)Attributes[attributeName];
        }
    }
}
