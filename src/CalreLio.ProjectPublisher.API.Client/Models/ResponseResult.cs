/*
 * Generic wrapper for responses that put their payload under "data".
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    [DebuggerDisplay("{Data}")]
    public class ResponseResult<T>
    {
        [JsonProperty("data")]
        public T Data { get; set; }
    }
}
