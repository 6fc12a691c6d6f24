/*
 * Fetches the target side's fields as a list, asynchronously and with cancellation support.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface ITargetFieldService
    {
        Task<List<TargetField>> GetAll(CancellationToken cancellation);
    }
}
