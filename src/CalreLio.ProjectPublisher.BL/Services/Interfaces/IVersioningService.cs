using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services.Interfaces
{
    public interface IVersioningService
    {
        /// <summary>
        /// Metoda pobierająca najnowszą wersję narzędzia.
        /// </summary>
        /// <param name="cancellation">Cancellation token asynchronicznej metody.</param>
        /// <returns>Najnowsza wersja narzędzia.</returns>
        Task<string> GetActualVersion(CancellationToken cancellation);

        /// <summary>
        /// Metoda sprawdzająca czy wersja obecna na środowisku jest aktualna.
        /// </summary>
        /// <param name="currentVersion">Obecna wersja narzędzia.</param>
        /// <param name="actualVersion">Najnowsza dostępna wersja narzędzia.</param>
        /// <returns>Informację na temat aktualności wersji.</returns>
        bool IsVersionActual(Version currentVersion, string actualVersion);

    }
}
