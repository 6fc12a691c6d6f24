using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Models;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class RequestService : IRequestService
{
    private readonly HttpClient _httpClient;

    public RequestService(IHttpClientFactory httpClientFactory)
    {
        // The named client carries the retry handler and the widened timeout set up in
        // DependencyExtensions.
        _httpClient = httpClientFactory.CreateClient(Consts.HttpClientName);
    }

    public async Task<TResponse> Send<TResponse>(HttpRequestMessage request, CancellationToken cancellation)
    {
        return await SendRequest<TResponse>(request, cancellation);
    }

    public async Task<TResponse> SendBody<TRequest, TResponse>(HttpRequestMessage request, TRequest body,
        CancellationToken cancellation)
    {
        // Strings are sent as they are, so a caller can pass ready-made JSON; anything else is
        // serialized with Json.NET defaults.
        var bodyContent = body as string;
        if (bodyContent == null && body != null)
        {
            bodyContent = JsonConvert.SerializeObject(body);
        }

        // A null body leaves bodyContent null, which StringContent does not accept.
        request.Content = new StringContent(bodyContent, Encoding.UTF8, "application/json");

        return await SendRequest<TResponse>(request, cancellation);
    }


    private async Task<TResponse> SendRequest<TResponse>(HttpRequestMessage request, CancellationToken cancellation)
    {
        // The response is disposed once parsed; its body is read before that.
        using var response = await _httpClient.SendAsync(request, cancellation);

        if (!response.IsSuccessStatusCode)
        {
            await ThrowException(response);
        }

        return await ParseResponse<TResponse>(response);
    }

    private async Task<TResponse> ParseResponse<TResponse>(HttpResponseMessage response)
    {
        var result = await response.Content.ReadAsStringAsync();

        // An empty body gives default(TResponse), which is null for reference types.
        if (string.IsNullOrEmpty(result))
        {
            return default;
        }

        return JsonConvert.DeserializeObject<TResponse>(result);
    }

    /// <summary>
    /// Always throws. The server's ErrorMessage is attached when the body parses as ErrorResult,
    /// and left null otherwise.
    /// </summary>
    private async Task ThrowException(HttpResponseMessage response)
    {
        var result = await response.Content.ReadAsStringAsync();

        if (string.IsNullOrEmpty(result))
        {
            throw new ApiException(response, $"Unable to complete request - {response.StatusCode}");
        }

        ErrorResult errorResult;

        try
        {
            errorResult = JsonConvert.DeserializeObject<ErrorResult>(result);
        }
        catch (JsonException)
        {
            errorResult = null;
        }

        throw new ApiException(response, $"Unable to complete request - {response.StatusCode}",
            errorResult?.ErrorMessage);
    }
}
