/*
 * Base for models identified by a GUID read from "id".
 */
using System;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public abstract class BaseModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }
    }
}
