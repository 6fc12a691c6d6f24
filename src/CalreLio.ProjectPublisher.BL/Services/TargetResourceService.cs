/*
 * Exposes the API's resources as TargetResource objects and creates and links them. GetAll and
 * Create both map through ToTargetResource, so every returned resource carries its Id, name, email
 * and copied source infos. Link attaches a source resource mapping to an existing target resource.
 */
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class TargetResourceService : ITargetResourceService
    {
        private readonly ILogger _logger;
        private readonly IResourceService _resourceService;
        public TargetResourceService(ILogger logger, IResourceService resourceService)
        {
            _logger = logger;
            _resourceService = resourceService;
        }

        /// <summary>
        /// Sorted by name, then by email, so resources that share a name come out in a stable
        /// order.
        /// </summary>
        public async Task<List<TargetResource>> GetAll(CancellationToken cancellation)
        {
            return (await _resourceService.GetAll(cancellation))
                .Select(s => ToTargetResource(s))
                .OrderBy(s => s.Name)
                .ThenBy(s => s.Email)
                .ToList();
        }

        public async Task<TargetResource> Create(ResourceCreationInformation creationInfo, CancellationToken cancellation)
        {
            var resource = await _resourceService.Create(creationInfo, cancellation);
            return ToTargetResource(resource);
        }

        public Task Link(TargetResource targetResource, ResourceMapping resourceMapping, CancellationToken cancellation)
        {
            // A missing source email is sent as an empty string, while the source name is passed
            // as is.
            return _resourceService.Link(targetResource.Id, new ResourceLinkCreationInformation()
            {
                ResourceId = resourceMapping.SourceId,
                Email = resourceMapping.SourceEmail ?? string.Empty,
                DisplayName = resourceMapping.SourceName
            }, cancellation);
        }

        /// <summary>
        /// A resource without source infos keeps a null list rather than an empty one.
        /// </summary>
        private TargetResource ToTargetResource(API.Client.Models.Resource resource)
        {
            return new TargetResource()
            {
                Id = resource.Id,
                Name = resource.Name,
                Email = resource.Email,
                SourceInfos = resource.SourceInfos?.Select(sourceInfo => new TargetResourceSourceInfo()
                {
                    ConnectionId = sourceInfo.ConnectionId,
                    Type = sourceInfo.Type,
                    Data = sourceInfo.Data
                }).ToList()
            };
        }
    }
}
