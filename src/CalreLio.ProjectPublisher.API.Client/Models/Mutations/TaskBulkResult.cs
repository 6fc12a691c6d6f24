/*
 * One item of a bulk task response, holding the resulting task in Data and any error.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    [DebuggerDisplay("{Data} - {Error}")]
    public class TaskBulkResult : ResponseResult<Task>
    {
        [JsonProperty("error")]
        public ErrorResult Error { get; set; }
    }
}
