/*
 * Creates a key date under a project by POSTing the creation info to
 * projects/{projectId}/keydates.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class KeyDateService : BaseService, IKeyDateService
{
    public KeyDateService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
        : base(logger, requestService, authorizationProvider)
    {
    }

    public async Task<KeyDate> Create(Guid projectId, KeyDateCreationInformation creationInfo, CancellationToken cancellation)
    {
        var relativeUrl = $"projects/{projectId}/keydates";
        // The reply is deserialized straight into KeyDate, without the ResponseResult unwrapping
        // that ProjectService.Create uses.
        return await SendPost<KeyDateCreationInformation, KeyDate>(relativeUrl, creationInfo, cancellation);
    }
}
