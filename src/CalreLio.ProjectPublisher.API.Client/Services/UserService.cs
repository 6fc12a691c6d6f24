/*
 * Reads the current user record from the "me" endpoint through the base class's GET helper, built
 * with the same logger, request service and authorization provider as the other services.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public class UserService : BaseService, IUserService
    {
        public UserService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
            : base(logger, requestService, authorizationProvider)
        {
        }

        public async Task<User> Me(CancellationToken cancellation)
        {
            return await SendGet<User>("me", cancellation);
        }
    }
}
