/*
 * Contract for resources: list all, create one, and link or unlink a resource by its id.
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
    public interface IResourceService
    {
        Task<List<Resource>> GetAll(CancellationToken cancellation);

        Task<Resource> Create(ResourceCreationInformation creationInfo, CancellationToken cancellation);

        Task Link(Guid resourceId, ResourceLinkCreationInformation creationInfo, CancellationToken cancellation);

        Task Unlink(Guid resourceId, CancellationToken cancellation);
    }
}
