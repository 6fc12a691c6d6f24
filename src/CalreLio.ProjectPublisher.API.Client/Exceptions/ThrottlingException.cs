/*
 * An ApiException subtype built from a response and a message; it adds no fields, so construction
 * and serialization delegate entirely to the base class, and callers can catch it apart from other
 * API errors.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization;

namespace CalreLio.ProjectPublisher.API.Client.Exceptions
{
    [Serializable]
    public class ThrottlingException : ApiException
    {
        protected ThrottlingException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public ThrottlingException(HttpResponseMessage response, string message) : base(response, message)
        {
        }
    }
}
