/*
 * Contract for sending a prepared HttpRequestMessage and reading back a typed TResponse. SendBody
 * also takes a TRequest body to send.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IRequestService
    {
        Task<TResponse> Send<TResponse>(HttpRequestMessage request, CancellationToken cancellation);

        Task<TResponse> SendBody<TRequest, TResponse>(HttpRequestMessage request, TRequest body, CancellationToken cancellation);
    }
}
