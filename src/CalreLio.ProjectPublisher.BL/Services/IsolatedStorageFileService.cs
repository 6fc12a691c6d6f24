/*
 * Implements file storage on .NET isolated storage. Every operation opens a fresh user-scoped
 * store and disposes it afterwards. GetStorage picks a per-assembly store when a debugger is
 * attached or there is no application identity, and a per-application store otherwise. The same
 * file name can therefore point to different physical files depending on how the program was
 * started. ReadAllBytes returns null for a missing file, which callers can use as the "nothing
 * stored" signal.
 */
using CalreLio.ProjectPublisher.BL.Extensions;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class IsolatedStorageFileService : IFileStorageService
    {
        public async Task<byte[]?> ReadAllBytes(string path, CancellationToken cancellation)
        {
            using (var storage = GetStorage())
            {
                if (storage.FileExists(path))
                {
                    using (var stream = storage.OpenFile(path, FileMode.Open))
                    {
                        return await stream.ReadAllBytes(cancellation);
                    }
                }
            }

            return null;
        }

        public bool Exists(string path)
        {
            using (var storage = GetStorage())
            {
                return storage.FileExists(path);
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public Stream Open(string path)
        {
            using (var storage = GetStorage())
            {
                return storage.OpenFile(path, FileMode.Open);
            }
        }

        public async Task Save(byte[] bytes, string fileName, CancellationToken cancellation)
        {
            using (var storage = GetStorage())
            {
                // FileMode.Create truncates an existing file, so Save always replaces the whole
                // content.
                using (var stream = storage.OpenFile(fileName, FileMode.Create))
                {
                    await stream.WriteAsync(bytes, 0, bytes.Length, cancellation);
                }
            }
        }

        public string GetRootFolder()
        {
            using (var storage = GetStorage())
            {
                // Reads the non-public field m_RootDir by reflection to get the physical folder;
                // if the field is absent, GetField returns null and the call throws
                // NullReferenceException.
                return storage.GetType().GetField("m_RootDir",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(storage).ToString();
            }
        }

        private IsolatedStorageFile GetStorage()
        {
            // GetUserStoreForApplication needs an application identity, so without one, or under a
            // debugger, the assembly-scoped store is used instead.
            if (Debugger.IsAttached || AppDomain.CurrentDomain.ApplicationIdentity == null)
            {
                return IsolatedStorageFile.GetUserStoreForAssembly();
            }

            return IsolatedStorageFile.GetUserStoreForApplication();
        }

        public string[] Search(string pattern)
        {
            using (var storage = GetStorage())
            {
                // Returns file names only, matched by the wildcard pattern in the store's root.
                return storage.GetFileNames(pattern);
            }
        }
    }
}
