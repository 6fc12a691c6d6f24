using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PpmExpressApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalreLio.ProjectPublisher.Tests
{
    internal class GivenCredential : IApiCredentialService
    {
        private readonly ApiCredential _credential;

        public GivenCredential(ApiCredential credential)
        {
            _credential = credential;
        }

        public Task<ApiCredential> GetCredential(CancellationToken cancellation)
        {
            return System.Threading.Tasks.Task.FromResult(_credential);
        }
    }

    internal static class TestSupport
    {
        public static PpmExpressServer StartServer()
        {
            var server = new PpmExpressServer(PpmExpressServer.FreePort());
            server.Start();
            return server;
        }

        public static ApiCredential Credential(PpmExpressServer server, string token = null)
        {
            return new ApiCredential
            {
                TenantInfo = new TenantInfo { WebUrl = server.WebUrl, Region = server.Region, Tenant = server.TenantName },
                Token = token ?? server.Token
            };
        }

        public static ServiceProvider ApiClient(PpmExpressServer server, string token = null)
        {
            var services = new ServiceCollection();
            services.RegisterApiClient();
            services.AddSingleton<ILogger>(NullLogger.Instance);
            services.AddSingleton<IApiCredentialService>(new GivenCredential(Credential(server, token)));
            services.AddTransient<IWebAppService, WebAppService>();
            services.AddTransient<IAuthorizationProvider, ApiAuthorizationProvider>();
            return services.BuildServiceProvider();
        }
    }
}
