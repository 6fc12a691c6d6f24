/*
 * Contract that resolves an API URL from a web URL and fetches a version string.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IWebAppService
    {
        Task<string> GetApiUrl(string webUrl, CancellationToken cancellation);

        Task<string> GetActualVersion(CancellationToken cancellation);
    }
}
