/*
 * A resource read from the API; Email comes from its attributes and is null when missing, while
 * source infos are a separate field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class Resource : BaseAttributesModel
    {
        public string Email => this.GetAttribute<string>("Email");
        
        /// <summary>
        /// PPM SourceInfos.
        /// </summary>
        [JsonProperty("sourceInfos")]
        public List<SourceInfo> SourceInfos { get; set; }
    }
}
