/*
 * Contract that obtains an ApiCredential asynchronously and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;

namespace CalreLio.ProjectPublisher.API.Client.Services.Interfaces
{
    public interface IApiCredentialService
    {
        Task<ApiCredential> GetCredential(CancellationToken cancellation);
    }
}
