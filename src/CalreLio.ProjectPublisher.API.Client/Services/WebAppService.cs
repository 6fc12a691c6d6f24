/*
 * Makes two plain requests through the request service, without the authorization provider the
 * other services use: one resolves a tenant's API address from its web address, the other reads a
 * version string from a fixed download site.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public class WebAppService : IWebAppService
    {
        private readonly IRequestService _requestService;

        public WebAppService(IRequestService requestService)
        {
            _requestService = requestService;
        }

        public async Task<string> GetApiUrl(string webUrl, CancellationToken cancellation)
        {
            // The web address is joined as is, so one ending with a slash yields a doubled slash
            // before "api".
            var url = $"{webUrl}/api/instances";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await _requestService.Send<ApiInstance>(request, cancellation);
            return response.ApiUrl;
        }
        
        public async Task<string> GetActualVersion(CancellationToken cancellation)
        {
            var url = "https://downloads.vendor.example/ProjectPublisher/about";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await _requestService.Send<AboutInfo>(request, cancellation);
            // Yields null when the about response deserializes to null.
            return response?.Version;
        }
    }
}
