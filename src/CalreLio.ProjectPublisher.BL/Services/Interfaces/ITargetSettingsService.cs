using CalreLio.ProjectPublisher.BL.Models;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services.Interfaces
{
    /// <summary>
    /// Supplies the TargetSettings that the publish services receive through their constructors.
    /// </summary>
    public interface ITargetSettingsService
    {
        /// <summary>
        /// Returns the settings needed to work with the target PPM Express API instance.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token of the asynchronous method.</param>
        /// <returns>The settings of the target PPM Express API instance.</returns>
        Task<TargetSettings> Get(CancellationToken cancellationToken);
    }
}
