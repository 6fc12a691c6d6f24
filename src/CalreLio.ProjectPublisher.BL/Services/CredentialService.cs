/*
 * Keeps one API credential in memory and persists it as encrypted JSON in a storage file.
 * GetCredential loads lazily: it reads the file's bytes through the file storage service, decrypts
 * them, decodes UTF-8 and deserializes, then caches the result in _currentCredential so later
 * calls skip storage. Save updates the cache and writes the encrypted JSON. SetCredential changes
 * only the cache. A missing file or bytes that fail decryption give null instead of an exception.
 */
using Newtonsoft.Json;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class CredentialService : ICredentialService, IApiCredentialService
    {
        private const string CredentialFileName = "cred.dat";
        private readonly IFileStorageService _fileStorageService;
        private readonly IEncryptionService _encryptionService;
        /// <summary>
        /// Cache shared by all three public methods; once it is non-null, GetCredential never reads
        /// the file again.
        /// </summary>
        private ApiCredential? _currentCredential;

        public CredentialService(IFileStorageService fileStorageService, IEncryptionService encryptionService)
        {
            _fileStorageService = fileStorageService;
            _encryptionService = encryptionService;
        }

        public async Task<ApiCredential?> GetCredential(CancellationToken cancellation)
        {
            // If the file is absent, empty or undecryptable the cache stays null, so the next call
            // tries storage again.
            if (_currentCredential == null)
            {
                var serialized = await ReadSerializedCredential(cancellation);

                if (!string.IsNullOrEmpty(serialized))
                {
                    _currentCredential = JsonConvert.DeserializeObject<ApiCredential>(serialized);
                }
            }

            return _currentCredential;
        }

        public async Task Save(ApiCredential credential, CancellationToken cancellation)
        {
            // The cache is assigned before the write, so it holds the new value even if encryption
            // or saving throws.
            _currentCredential = credential;
            var serialized = JsonConvert.SerializeObject(credential);

            await WriteSerializedCredentials(serialized, cancellation);
        }

        /// <summary>
        /// Nothing is written to storage; the value lasts only as long as this instance.
        /// </summary>
        public void SetCredential(ApiCredential credential)
        {
            _currentCredential = credential;
        }

        private async Task<string?> ReadSerializedCredential(CancellationToken cancellation)
        {
            var encryptedBytes = await _fileStorageService.ReadAllBytes(CredentialFileName, cancellation);

            // A null result means nothing is stored, which GetCredential treats the same as an
            // empty string.
            if (encryptedBytes == null)
            {
                return null;
            }

            byte[] bytes;
            try
            {
                bytes = _encryptionService.Decrypt(encryptedBytes);
            }
            catch (CryptographicException)
            {
                // Bytes that cannot be decrypted are treated as a missing file, so callers see
                // null rather than a CryptographicException.
                return null;
            }

            return Encoding.UTF8.GetString(bytes);
        }

        private Task WriteSerializedCredentials(string serializedCredential, CancellationToken cancellation)
        {
            // Mirror of ReadSerializedCredential: JSON to UTF-8 bytes to encrypted bytes, which
            // must be decrypted and decoded in the reverse order.
            var fileBytes = _encryptionService.Encrypt(Encoding.UTF8.GetBytes(serializedCredential));

            return _fileStorageService.Save(fileBytes, CredentialFileName, cancellation);
        }
    }
}
