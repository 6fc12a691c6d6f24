/*
 * Lists and creates resources on the Resources path and links or unlinks an mpp file through
 * resources/{id}/mppFile/link, with POST to add the link and DELETE to remove it. Create requests
 * ResponseResult<Resource> and returns its Data, since BaseService unwraps only GET replies.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class ResourceService : BaseService, IResourceService
{
    public ResourceService(ILogger logger, IRequestService requestService,
        IAuthorizationProvider authorizationProvider)
        : base(logger, requestService, authorizationProvider)
    {
    }

    public async Task<List<Resource>> GetAll(CancellationToken cancellation)
    {
        return await SendGet<List<Resource>>("Resources", cancellation);
    }

    public async Task<Resource> Create(ResourceCreationInformation creationInfo, CancellationToken cancellation)
    {
        var result = await SendPost<ResourceCreationInformation, ResponseResult<Resource>>(
            "Resources",
            creationInfo,
            cancellation);

        return result.Data;
    }

    public async Task Link(Guid resourceId, ResourceLinkCreationInformation creationInfo, CancellationToken cancellation)
    {
        var relativeUrl = $"resources/{resourceId}/mppFile/link";
        // The reply is typed as object and discarded; the same path serves Unlink with DELETE.
        await SendPost<ResourceLinkCreationInformation, object>(relativeUrl, creationInfo, cancellation);
    }

    public async Task Unlink(Guid resourceId, CancellationToken cancellation)
    {
        var relativeUrl = $"resources/{resourceId}/mppFile/link";
        await SendDelete(relativeUrl, cancellation);
    }
}
