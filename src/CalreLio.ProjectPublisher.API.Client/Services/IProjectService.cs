/*
 * Contract for project operations keyed by project id: list all, get one, create, update, and link
 * or unlink a project. Link and Unlink return no value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IProjectService
    {
        Task<List<Project>> GetAll(CancellationToken cancellation);

        Task<Project> Get(Guid projectId, CancellationToken cancellation);

        Task<Project> Create(ProjectCreationInformation creationInfo, CancellationToken cancellation);

        Task<Project> Update(Guid projectId, ProjectUpdateInformation updateInfo, CancellationToken cancellation);

        Task Link(Guid projectId, ProjectLinkCreationInformation creationInfo, CancellationToken cancellation);

        Task Unlink(Guid projectId, CancellationToken cancellation);
    }
}
