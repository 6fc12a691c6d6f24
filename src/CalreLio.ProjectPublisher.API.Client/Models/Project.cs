/*
 * A project read from the API; description and start and finish dates come from its attributes,
 * where missing keys read as null, and the source information list is a separate JSON field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class Project : BaseAttributesModel
    {
        public string Description => this.GetAttribute<string>("Description");
        public DateTime? StartDate => this.GetAttribute<DateTime?>("StartDate");
        public DateTime? FinishDate => this.GetAttribute<DateTime?>("FinishDate");
        
        /// <summary>
        /// PPM Source infos.
        /// </summary>
        [JsonProperty("sourceInfos")]
        public List<SourceInfo> SourceInfos { get; set; }
    }
}
