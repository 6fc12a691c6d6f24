/*
 * Contract that fetches all fields as a list, taking a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    public interface IFieldService
    {
        Task<List<Field>> GetAll(CancellationToken cancellation);
    }
}
