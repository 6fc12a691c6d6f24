/*
 * Performs project operations on the Projects paths: create by POST, update by PATCH, and read one
 * or all by GET. An mpp file link is managed through the shared projects/{id}/mppFile/link path,
 * with POST to add it and DELETE to remove it. Create and Update request ResponseResult<Project>
 * and return its Data, because BaseService unwraps only GET replies.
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

public class ProjectService : BaseService, IProjectService
{
    public ProjectService(ILogger logger, IRequestService requestService,
        IAuthorizationProvider authorizationProvider)
        : base(logger, requestService, authorizationProvider)
    {
    }

    public async Task<Project> Create(ProjectCreationInformation creationInfo, CancellationToken cancellation)
    {
        var result = await SendPost<ProjectCreationInformation, ResponseResult<Project>>(
            "Projects",
            creationInfo,
            cancellation);

        return result.Data;
    }

    public async Task<Project> Update(Guid projectId, ProjectUpdateInformation updateInfo,
        CancellationToken cancellation)
    {
        var result = await SendPatch<ProjectUpdateInformation, ResponseResult<Project>>(
            $"Projects/{projectId}",
            updateInfo,
            cancellation);

        return result.Data;
    }

    public async Task<List<Project>> GetAll(CancellationToken cancellation)
    {
        return await SendGet<List<Project>>("Projects", cancellation);
    }

    public async Task<Project> Get(Guid projectId, CancellationToken cancellation)
    {
        return await SendGet<Project>($"Projects/{projectId}", cancellation);
    }

    public async Task Link(Guid projectId, ProjectLinkCreationInformation creationInfo, CancellationToken cancellation)
    {
        var relativeUrl = $"projects/{projectId}/mppFile/link";
        // The reply is typed as object and discarded, so success returns nothing and only a thrown
        // exception signals failure.
        await SendPost<ProjectLinkCreationInformation, object>(relativeUrl, creationInfo, cancellation);
    }

    public async Task Unlink(Guid projectId, CancellationToken cancellation)
    {
        var relativeUrl = $"projects/{projectId}/mppFile/link";
        await SendDelete(relativeUrl, cancellation);
    }
}
