/*
 * Target-side resource operations: list existing resources, create one and get it back, and link a
 * target resource through a resource mapping; each is asynchronous and cancellable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface ITargetResourceService
    {
        Task<List<TargetResource>> GetAll(CancellationToken cancellation);
        Task<TargetResource> Create(ResourceCreationInformation creationInfo, CancellationToken cancellation);
        Task Link(TargetResource targetResource, ResourceMapping resourceMapping, CancellationToken cancellation);
    }
}
