using CalreLio.ProjectPublisher.BL.Models;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services.Interfaces
{
    public interface ITargetSettingsService
    {
        /// <summary>
        /// Metoda zwracająca obiekt gromadzący ustawienia wymagane do komunikacji z docelową instancją PXP API.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token asynchronicznej metody.</param>
        /// <returns>Ustawienia docelowej instancji PXP API.</returns>
        Task<TargetSettings> Get(CancellationToken cancellationToken);
    }
}
