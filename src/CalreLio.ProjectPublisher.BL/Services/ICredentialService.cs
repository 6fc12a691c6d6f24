/*
 * Extends the API client's credential contract with a way to persist a credential and a way to set
 * one.
 */
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;
using System.Threading;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface ICredentialService : IApiCredentialService
    {
        /// <summary>
        /// Asynchronous and cancellable; the file's Task alias makes the return type the threading
        /// Task.
        /// </summary>
        Task Save(ApiCredential credential, CancellationToken cancellation);

        /// <summary>
        /// Synchronous, with no cancellation token.
        /// </summary>
        void SetCredential(ApiCredential credential);
    }
}
