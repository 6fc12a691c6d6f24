// Stand-in for the PPM Express service: an error that the replacement server answers with.
using System;

namespace PpmExpressApi
{
    public class ApiError : Exception
    {
        public ApiError(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
