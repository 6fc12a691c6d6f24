/*
 * Shapes an API error body: an id, a user-facing message, a developer message and a list of
 * per-field errors, each naming the field and its message; TaskBulkResult uses it for failed bulk
 * items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    [DebuggerDisplay("Error - {ErrorMessage}")]
    public class ErrorResult
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("developerMessage")]
        public string DeveloperMessage { get; set; }

        [JsonProperty("errors")]
        public List<ErrorMessage> Errors { get; set; }
    }

    public class ErrorMessage
    {
        [JsonProperty("fieldName")]
        public string FieldName { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
