/*
 * Reads the settings with a GET to the settings path and returns the Data object that
 * BaseService.SendGet unwraps from ResponseResult.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class SettingsService : BaseService, ISettingsService
{
    public SettingsService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
        : base(logger, requestService, authorizationProvider)
    {
    }

    public async Task<Settings> GetAsync(CancellationToken cancellationToken)
    {
        return await SendGet<Settings>("settings", cancellationToken);
    }
}
