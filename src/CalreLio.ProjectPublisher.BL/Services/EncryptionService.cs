/*
 * Encrypts and decrypts byte arrays with Windows DPAPI scoped to the current user, without extra
 * entropy, so only that user account can unprotect them.
 */
using System.Security.Cryptography;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class EncryptionService : IEncryptionService
    {
        public byte[] Encrypt(byte[] bytes)
        {
            return ProtectedData.Protect(bytes, null, DataProtectionScope.CurrentUser);
        }

        public byte[] Decrypt(byte[] encryptedBytes)
        {
            return ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
        }
    }
}
