/*
 * Contract for adding authorization to an outgoing HTTP request and for supplying the API URL,
 * both with cancellation.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IAuthorizationProvider
    {
        Task AuthorizeRequest(HttpRequestMessage request, CancellationToken cancellation);

        Task<string> GetApiUrl(CancellationToken cancellation);
    }
}
