/*
 * Carries the details of a failed API response: the status code, the raw body text and the
 * response object, plus an optional user-facing message that GetMessage prefers over the technical
 * one. Constructors that take a response fill these fields through one helper. Serialization
 * round-trips the friendly message, status code and body, but not the response object, which is
 * null after deserialization.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;

namespace CalreLio.ProjectPublisher.API.Client.Exceptions
{
    [Serializable]
    public class ApiException : Exception
    {
        /// <summary>
        /// Set by the constructors that take a friendly message, or later by callers through the
        /// public setter.
        /// </summary>
        public string FriendlyMessage { get; set; }

        public HttpResponseMessage Response { get; private set; }
        public HttpStatusCode? StatusCode { get; private set; }

        public string Body { get; private set; }

        public ApiException()
        {
        }

        public ApiException(HttpResponseMessage response, string message) : base(message)
        {
            FillResponseFields(response);
        }

        public ApiException(HttpResponseMessage response, string message, string friendlyMessage) : this(response,
            message)
        {
            FriendlyMessage = friendlyMessage;
        }

        public ApiException(HttpResponseMessage response, string message, Exception innerException) : base(message,
            innerException)
        {
            FillResponseFields(response);
        }

        public ApiException(HttpResponseMessage response, string message, string friendlyMessage,
            Exception innerException) :
            base(message, innerException)
        {
            FillResponseFields(response);
            FriendlyMessage = friendlyMessage;
        }

        public string GetMessage()
        {
            // Falls back to the exception Message when no friendly text was given, so callers
            // always get some text.
            return FriendlyMessage ?? Message;
        }

        protected ApiException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
            FriendlyMessage = info.GetString(nameof(FriendlyMessage));
            // Read back as a nullable enum, so an exception built without a response deserializes
            // with no status code.
            StatusCode = (HttpStatusCode?)info.GetValue(nameof(StatusCode), typeof(HttpStatusCode?));
            Body = info.GetString(nameof(Body));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(FriendlyMessage), FriendlyMessage);
            info.AddValue(nameof(StatusCode), StatusCode);
            info.AddValue(nameof(Body), Body);
        }

        public override string ToString()
        {
            // Puts the status code and body before the base text; both are empty when no response
            // was supplied.
            return $@"External api response status code: {StatusCode}{Environment.NewLine}, " +
                   $@"response body: {Body}.{Environment.NewLine}{base.ToString()}";
        }

        private void FillResponseFields(HttpResponseMessage response)
        {
            // A null response leaves Response, StatusCode and Body unset instead of throwing.
            if (response != null)
            {
                Response = response;
                StatusCode = response.StatusCode;
                // Reads the content synchronously by blocking on the async read, so the body text
                // is already captured when the constructor returns.
                Body = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();
            }
        }
    }
}
