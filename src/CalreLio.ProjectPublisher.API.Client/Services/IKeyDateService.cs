/*
 * Contract that creates a key date under the project with the given projectId from creation info
 * and returns the resulting KeyDate.
 */
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IKeyDateService
    {
        Task<KeyDate> Create(Guid projectId, KeyDateCreationInformation creationInfo, CancellationToken cancellation);
    }
}
