using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services.Interfaces
{
    /// <summary>
    /// The latest version comes back as text, so IsVersionActual compares an installed Version
    /// against an unparsed string.
    /// </summary>
    public interface IVersioningService
    {
        /// <summary>
        /// Gets the latest version of the tool.
        /// </summary>
        /// <param name="cancellation">Cancellation token of the asynchronous method.</param>
        /// <returns>The latest version of the tool.</returns>
        Task<string> GetActualVersion(CancellationToken cancellation);

        /// <summary>
        /// Checks whether the installed version is the latest.
        /// </summary>
        /// <param name="currentVersion">The installed version of the tool.</param>
        /// <param name="actualVersion">The latest available version of the tool.</param>
        /// <returns>Whether the installed version is the latest.</returns>
        bool IsVersionActual(Version currentVersion, string actualVersion);

    }
}
