/*
 * Sends each request in a loop of up to six attempts, each capped at ten seconds by a token linked
 * to the caller's. The caller's own cancellation is rethrown at once. Per-attempt timeouts,
 * socket-level errors, throttling statuses 503 and 429, and gateway statuses 502 and 504 are
 * retried after a delay that grows geometrically with the attempt number. Other exceptions and any
 * other non-success status end the loop with an exception. A successful response is returned
 * undisposed, so the caller owns it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using CalreLio.ProjectPublisher.API.Client.Exceptions;

namespace CalreLio.ProjectPublisher.API.Client;

public class RetryHttpMessageHandler : HttpClientHandler
{
    public const string TimeoutErrorMessage = "The operation has timed out";
    /// <summary>
    /// DependencyExtensions multiplies this per-attempt limit by six when sizing the client's
    /// overall timeout, so changing it changes that timeout too.
    /// </summary>
    public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    protected readonly ILogger _logger;

    public RetryHttpMessageHandler(ILogger logger)
    {
        _logger = logger;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // This must stay equal to the retry count used in
        // DependencyExtensions.ConfigureHttpClientTimeout; the log lines report
        // RetryHttpMessageSettings.RetryCount rather than this local.
        var maxAttemptCount = 6;
        var currentAttempt = 1;

        while (currentAttempt <= maxAttemptCount)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A fresh linked source per attempt lets the ten-second limit cancel only this attempt
            // while still honouring the caller's token; it is disposed when the attempt ends.
            using (var cancellationTokenSource =
                   CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                cancellationTokenSource.CancelAfter(Timeout);

                HttpResponseMessage response;

                try
                {
                    response = await base.SendAsync(request, cancellationTokenSource.Token);
                }
                catch (Exception ex)
                {
                    string exceptionMessage = ex.GetBaseException().Message;
                    
                    if (ex is OperationCanceledException)
                    {
                        // The caller's cancel and the per-attempt CancelAfter both surface as
                        // OperationCanceledException; checking the caller's own token is what
                        // tells them apart.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            throw; // User triggered cancel token, we should finish the request
                        }

                        // On the sixth timed-out attempt the cancellation becomes a
                        // TimeoutException that names the ten-second per-attempt limit, not the
                        // total time spent.
                        if (currentAttempt == maxAttemptCount)
                        {
                            throw new TimeoutException(
                                $"Could not complete request to {request.RequestUri} within the specified amount of time: {Timeout.TotalSeconds} seconds"
                            );
                        }

                        // If we reach this point, it means the request got timed out
                        exceptionMessage = TimeoutErrorMessage;
                    }
                    else
                    {
                        // Only exceptions with a SocketException somewhere in their InnerException
                        // chain are retried; anything else fails at once with an ApiException that
                        // carries no response.
                        if (!IsNetworkError(ex)) // cancel if non-retryable exception
                        {
                            string exceptionMessageToThrow;
                            // Only the direct inner exception is checked for a name-resolution
                            // WebException, and only after IsNetworkError has already rejected the
                            // exception.
                            if (ex.InnerException is WebException webException
                                && webException.Status == WebExceptionStatus.NameResolutionFailure)
                            {
                                exceptionMessageToThrow = "Unable to connect to PPM Express. Please check the Internet connection";
                            }
                            else
                            {
                                exceptionMessageToThrow = $"Unable to complete {request.Method} request {request.RequestUri}";
                            }

                            throw new ApiException(null, exceptionMessageToThrow, ex);
                        }

                        // This is a recoverable exception, such as the request was aborted by timeout/DNS lookup failure
                        if (currentAttempt == maxAttemptCount)
                        {
                            throw new ApiException(
                                null,
                                $"Unable to complete {request.Method} request {request.RequestUri}",
                                ex
                            );
                        }
                    }

                    // Reached for a timed-out or socket-failed attempt that is not the last.
                    // Attempt n waits RetryDelaySeconds·RetryCommonRatio^(n-1) seconds.
                    var retryAfterInSecond = CalculateRetryAfterSeconds(currentAttempt);
                    _logger.LogWarning("Retry for url {failedUrl} {currentAttempt} of {maxAttempts} in {retryAfterSeconds} seconds. Error: {exceptionMessage}",
                        request.RequestUri, currentAttempt, RetryHttpMessageSettings.RetryCount, retryAfterInSecond, exceptionMessage);

                    // This wait runs inside the catch block, so a caller cancel during it escapes
                    // SendAsync directly instead of being sorted by the checks above.
                    await Task.Delay(retryAfterInSecond * 1000, cancellationToken);
                    currentAttempt++;

                    continue;
                }

                // Throttling is tested before the success check; on the sixth attempt the
                // ThrottlingException keeps the last response instead of disposing it.
                if (IsThrottlingResponse(response))
                {
                    if (currentAttempt == maxAttemptCount)
                    {
                        throw new ThrottlingException(response,
                            $"Request for URL {request.RequestUri} failed due to throttling ({RetryHttpMessageSettings.RetryCount} attempts)");
                    }

                    var retryAfterInSecond = CalculateRetryAfterSeconds(currentAttempt);
                    _logger.LogWarning("Throttling retry for URL {failedUrl} {currentAttempt} of {maxAttempts} in {retryAfterSeconds} seconds",
                        request.RequestUri, currentAttempt, RetryHttpMessageSettings.RetryCount, retryAfterInSecond);

                    response.Dispose();
                    await Task.Delay(retryAfterInSecond * 1000, cancellationToken);
                    currentAttempt++;

                    continue;
                }

                // 502 and 504 are retried only while attempts remain; on the sixth attempt this
                // condition fails and the response falls through to the non-success check, which
                // throws an ApiException.
                if (IsKnownError(response, out var knownErrorMessage) && currentAttempt < maxAttemptCount)
                {
                    var retryAfterInSecond = CalculateRetryAfterSeconds(currentAttempt);
                    _logger.LogWarning("Retry for url {failedUrl} {currentAttempt} of {maxAttempts} in {retryAfterSeconds} seconds. Error: {knownErrorMessage}",
                        request.RequestUri, currentAttempt, RetryHttpMessageSettings.RetryCount, retryAfterInSecond, knownErrorMessage);

                    response.Dispose();
                    await Task.Delay(retryAfterInSecond * 1000, cancellationToken);
                    currentAttempt++;

                    continue;
                }

                if (!response.IsSuccessStatusCode)
                {
                    // The body is read to pull out an errorMessage field; the response itself is
                    // kept inside the ApiException.
                    var friendlyErrorMessage = await GetFriendlyErrorMessage(response);
                    throw new ApiException(response,
                        $"Unable to complete {response.RequestMessage.Method} request {request.RequestUri}: {(int) response.StatusCode} {response.ReasonPhrase}",
                        friendlyErrorMessage, null);
                }

                return response;
            }
        }

        // Every branch of the sixth attempt returns or throws, so control leaves the loop only
        // that way; this statement closes the method's remaining path.
        throw new ApiException(null, "Something went wrong");
    }

    protected bool IsKnownError(HttpResponseMessage response, out string errorMessage)
    {
        if (response.StatusCode == HttpStatusCode.BadGateway
            || response.StatusCode == HttpStatusCode.GatewayTimeout)
        {
            errorMessage = $"Status code: {response.StatusCode}";
            return true;
        }

        errorMessage = null;
        return false;
    }

    protected bool IsThrottlingResponse(HttpResponseMessage response)
    {
        return response.StatusCode == HttpStatusCode.ServiceUnavailable || response.StatusCode == (HttpStatusCode) 429;
    }


    /// <summary>
    /// Walks the InnerException chain recursively and returns true on the first SocketException; a
    /// subclass can override it to widen what counts as retryable.
    /// </summary>
    protected virtual bool IsNetworkError(Exception ex)
    {
        if (ex is SocketException)
        {
            return true;
        }

        return ex.InnerException != null && IsNetworkError(ex.InnerException);
    }

    private int CalculateRetryAfterSeconds(int currentAttempt)
    {
        // For attempt 3 the wait is RetryDelaySeconds·RetryCommonRatio², and the cast truncates
        // any fraction, so 4.8 becomes 4 seconds.
        var retryAfterInSeconds = Math.Pow(RetryHttpMessageSettings.RetryCommonRatio, currentAttempt - 1) * RetryHttpMessageSettings.RetryDelaySeconds;

        return (int) retryAfterInSeconds;
    }

    private async Task<string> GetFriendlyErrorMessage(HttpResponseMessage response)
    {
        // A body that does not parse as a JSON object yields null, and so does one without an
        // errorMessage token.
        var errorMessage = await response.Content.ReadAsStringAsync();

        JObject responseDetail;

        try
        {
            responseDetail = JObject.Parse(errorMessage);
        }
        catch (Newtonsoft.Json.JsonReaderException)
        {
            return null;
        }

        return responseDetail.SelectToken("errorMessage")?.Value<string>();
    }
}
