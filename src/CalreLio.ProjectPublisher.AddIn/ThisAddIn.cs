/*
 * Builds the service container and shows the publish dialog. Startup must run before Publish,
 * because Publish resolves PublishForm through Ioc.Instance, which Startup sets. CreateServices
 * registers the API client, the one Project application instance, storage, encryption, credential,
 * business and UI services. It is public and static, so a container can be built without a
 * ThisAddIn.
 */
using System.Windows.Forms;
using CalreLio.ProjectPublisher.AddIn.Forms;
using CalreLio.ProjectPublisher.AddIn.Helpers;
using CalreLio.ProjectPublisher.AddIn.Services;
using CalreLio.ProjectPublisher.API.Client;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using CalreLio.ProjectPublisher.BL.Services;
using CalreLio.ProjectPublisher.BL.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace CalreLio.ProjectPublisher.AddIn
{
    /// <summary>
    /// The add-in that Microsoft Project loads: Startup when it is loaded, Publish when the ribbon's Publish button is clicked.
    /// </summary>
    public class ThisAddIn
    {
        private readonly MSProject.Application _application;

        public ThisAddIn(MSProject.Application application)
        {
            _application = application;
        }

        public void Startup()
        {
            // A second call replaces Ioc.Instance with a new container, and that container has its
            // own set of singletons.
            Ioc.Instance = new Ioc(CreateServices(_application).BuildServiceProvider());
        }

        public static ServiceCollection CreateServices(MSProject.Application application)
        {
            var services = new ServiceCollection();
            // Registrations after this line for the same service type win when resolved singly,
            // because the container returns the last registration.
            services.RegisterApiClient();

            // One logger instance with a fixed category is shared by every consumer of ILogger.
            services.AddSingleton<ILogger>(new LoggerFactory().CreateLogger("CalreLio.ProjectPublisher"));
            services.AddSingleton<IProjectProApplicationService>(new ProjectProApplicationService(application));
            services.AddSingleton<IFileStorageService, IsolatedStorageFileService>();
            services.AddSingleton<IEncryptionService, EncryptionService>();
            // A single CredentialService serves both interfaces, so a credential set through
            // ICredentialService, as UIHelper does, is seen through IApiCredentialService.
            // Separate registrations would create two instances with separate state.
            services.AddSingleton<CredentialService>();
            services.AddSingleton<ICredentialService>(provider => provider.GetService<CredentialService>());
            services.AddSingleton<IApiCredentialService>(provider => provider.GetService<CredentialService>());
            // Transient services are created anew on each resolve and hold no shared state between
            // forms.
            services.AddTransient<IWebAppService, WebAppService>();
            services.AddTransient<IAuthorizationProvider, ApiAuthorizationProvider>();
            services.AddTransient<ISourceProjectService, SourceProjectService>();
            services.AddTransient<ITargetProjectService, TargetProjectService>();
            services.AddTransient<ITargetResourceService, TargetResourceService>();
            services.AddTransient<ITargetFieldService, TargetFieldService>();
            services.AddTransient<ITargetSettingsService, TargetSettingsService>();
            services.AddTransient<PublishService>();
            services.AddTransient<ImportService>();
            services.AddTransient<FieldMappingService>();
            services.AddTransient<ResourceMappingService>();
            // The same pattern ensures that the ProgressService wired to controls by Init is the
            // instance that IProgressService consumers report to.
            services.AddSingleton<ProgressService>();
            services.AddSingleton<IProgressService>(provider => provider.GetService<ProgressService>());
            services.AddTransient<UIHelper>();
            // Transient, so each Publish call gets a fresh form.
            services.AddTransient<PublishForm>();

            return services;
        }

        public DialogResult Publish()
        {
            // The form is disposed once its dialog closes, and its DialogResult goes back to the
            // caller.
            using (var publishForm = Ioc.Instance.GetService<PublishForm>())
            {
                return publishForm.ShowDialog();
            }
        }
    }
}
