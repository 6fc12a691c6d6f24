/*
 * Base for the API services: turns a relative path into an absolute URL, builds the request,
 * authorizes it and hands it to IRequestService. Every call resolves the API URL and then the
 * Bearer header through IAuthorizationProvider, so each request asks the credential service twice.
 * The final URL is the tenant API address, then v1.0, then the relative path, joined with slashes.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public abstract class BaseService
{
    private const string ApiVersion = "v1.0";

    protected readonly ILogger _logger;
    protected readonly IRequestService _requestService;
    protected readonly IAuthorizationProvider _authorizationProvider;

    protected BaseService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
    {
        _logger = logger;
        _requestService = requestService;
        _authorizationProvider = authorizationProvider;
    }

    protected async Task<TResponse> SendGet<TResponse>(string relativeUrl, CancellationToken cancellation)
    {
        // GET replies are expected wrapped in ResponseResult and only Data is returned; POST and
        // PATCH do not unwrap, so their callers put ResponseResult in TResponse when the reply is
        // wrapped.
        var response = await Send<Models.ResponseResult<TResponse>>(relativeUrl, HttpMethod.Get, cancellation);
        return response.Data;
    }

    protected async Task SendDelete(string relativeUrl, CancellationToken cancellation)
    {
        // The reply is requested as a string and discarded.
        await Send<string>(relativeUrl, HttpMethod.Delete, cancellation);
    }

    protected async Task<TResponse> SendPost<TRequest, TResponse>(string relativeUrl, TRequest body,
        CancellationToken cancellation)
    {
        return await SendBody<TRequest, TResponse>(relativeUrl, HttpMethod.Post, body, cancellation);
    }

    protected async Task<TResponse> SendPatch<TRequest, TResponse>(string relativeUrl, TRequest body,
        CancellationToken cancellation)
    {
        return await SendBody<TRequest, TResponse>(relativeUrl, new HttpMethod("PATCH"), body, cancellation);
    }

    protected async Task<TResponse> Send<TResponse>(string relativeUrl, HttpMethod method,
        CancellationToken cancellation)
    {
        var url = await GetUrl(relativeUrl, cancellation);
        var request = new HttpRequestMessage(method, url);

        // A new request message is built for each call and authorized before it is handed to the
        // request service.
        await _authorizationProvider.AuthorizeRequest(request, cancellation);

        return await _requestService.Send<TResponse>(request, cancellation);
    }

    private async Task<TResponse> SendBody<TRequest, TResponse>(string relativeUrl, HttpMethod httpMethod,
        TRequest body,
        CancellationToken cancellation)
    {
        var url = await GetUrl(relativeUrl, cancellation);
        var request = new HttpRequestMessage(httpMethod, url);

        await _authorizationProvider.AuthorizeRequest(request, cancellation);

        return await _requestService.SendBody<TRequest, TResponse>(request, body, cancellation);
    }

    private async Task<string> GetUrl(string relativeUrl, CancellationToken cancellation)
    {
        var apiUrl = await _authorizationProvider.GetApiUrl(cancellation);

        return $"{apiUrl}/{ApiVersion}/{relativeUrl}";
    }
}
