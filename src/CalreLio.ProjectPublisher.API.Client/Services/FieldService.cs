/*
 * Fetches the field definitions from the Fields/Task path and returns the Data list that
 * BaseService.SendGet unwraps from ResponseResult.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class FieldService : BaseService, IFieldService
{
    public FieldService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
        : base(logger, requestService, authorizationProvider)
    {
    }

    public async Task<List<Field>> GetAll(CancellationToken cancellation)
    {
        return await SendGet<List<Field>>("Fields/Task", cancellation);
    }
}
