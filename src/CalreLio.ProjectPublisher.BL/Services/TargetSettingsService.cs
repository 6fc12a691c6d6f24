/*
 * Reads the global settings through ISettingsService and turns them into TargetSettings, keeping
 * only the time zone.
 */
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class TargetSettingsService : ITargetSettingsService
    {
        private readonly ISettingsService _settingsService;

        public TargetSettingsService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public async Task<TargetSettings> Get(CancellationToken cancellationToken)
        {
            // The cancellation token is passed on to the settings call.
            var settings = await _settingsService.GetAsync(cancellationToken);

            // settings and settings.Global are read without null checks, so the response must
            // contain both.
            return new TargetSettings
            {
                Timezone = settings.Global.Timezone
            };
        }
    }
}
