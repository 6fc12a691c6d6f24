/*
 * Base for models whose values arrive in a JSON "attributes" dictionary; a missing dictionary or
 * key yields the supplied default, and a present value is cast directly, so its stored runtime
 * type must match T.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public abstract class BaseAttributesModel : BaseModel
    {
        public string Name => GetAttribute<string>("Name");

        [JsonProperty("attributes")]
        public Dictionary<string, object> Attributes { get; set; }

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
