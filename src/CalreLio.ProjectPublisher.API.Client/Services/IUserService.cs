/*
 * Contract that returns the User through Me, taking a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IUserService
    {
        Task<User> Me(CancellationToken cancellation);
    }
}
