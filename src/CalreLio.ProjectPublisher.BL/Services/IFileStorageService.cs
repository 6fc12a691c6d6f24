/*
 * File access: asynchronous whole-file reads and saves with cancellation, plus synchronous
 * existence checks, stream opening, root-folder lookup and pattern search.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface IFileStorageService
    {
        Task<byte[]> ReadAllBytes(string path, CancellationToken cancellation);
        bool Exists(string path);
        /// <summary>
        /// Stream is IDisposable, so the caller owns and disposes it.
        /// </summary>
        Stream Open(string path);
        Task Save(byte[] bytes, string fileName, CancellationToken cancellation);
        string GetRootFolder();
        string[] Search(string pattern);
    }
}
