/*
 * Shared helpers for the integration tests. They start a local PpmExpressServer on a free port and
 * load the sample plan with a fresh identity. They build service providers either for the whole
 * add-in around that plan or for the API client alone, each bound to a credential for the running
 * server. GivenCredential and RecordedProgress replace credential lookup and progress reporting
 * with a fixed value and a recorded list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.AddIn;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using CalreLio.ProjectPublisher.BL.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MSProjectStandIn;
using Newtonsoft.Json.Linq;
using PpmExpressApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalreLio.ProjectPublisher.Tests
{
    /// <summary>
    /// Returns the same credential on every call, with no storage and no prompt.
    /// </summary>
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

    internal class RecordedProgress : IProgressService
    {
        public List<string> Messages { get; } = new List<string>();

        public void SetProgress(string message, int? progress = null)
        {
            // The lock serialises the adds when progress is reported from more than one thread at
            // a time.
            lock (Messages)
            {
                Messages.Add(message);
            }
        }
    }

    internal static class TestSupport
    {
        public static JObject SamplePlan()
        {
            // The plan file is read from the test output directory. A new braced GUID gives each
            // test's plan its own identity, which WizardTests uses as the ProjectId of a file link
            // on the server.
            var plan = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeMove.plan.json")));
            plan["guid"] = Guid.NewGuid().ToString("B");
            return plan;
        }

        public static ServiceProvider Publisher(PpmExpressServer server, JObject plan, IProgressService progress)
        {
            var services = ThisAddIn.CreateServices(new PlanApplication(new PlanProject(plan)));
            // The recorder is registered after the add-in's own services. With Microsoft
            // dependency injection the last registration wins when a single service is resolved,
            // so it takes the place of any earlier IProgressService.
            services.AddSingleton(progress);
            var provider = services.BuildServiceProvider();
            // The credential is set before the provider is returned. The caller owns the provider
            // and must dispose it.
            provider.GetRequiredService<ICredentialService>().SetCredential(Credential(server));
            return provider;
        }

        public static PpmExpressServer StartServer()
        {
            var server = new PpmExpressServer(PpmExpressServer.FreePort());
            // The server is already started when it is returned, so callers can use its WebUrl and
            // Token at once.
            server.Start();
            return server;
        }

        public static ApiCredential Credential(PpmExpressServer server, string token = null)
        {
            // A null token falls back to the server's own token. Passing any other token lets a
            // test present one the server did not issue.
            return new ApiCredential
            {
                TenantInfo = new TenantInfo { WebUrl = server.WebUrl, Region = server.Region, Tenant = server.TenantName },
                Token = token ?? server.Token
            };
        }

        public static ServiceProvider ApiClient(PpmExpressServer server, string token = null)
        {
            // Only the API client layer is wired here, with a null logger and a fixed credential.
            // Requests therefore go to the given server without the add-in's credential storage or
            // dialogs.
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
