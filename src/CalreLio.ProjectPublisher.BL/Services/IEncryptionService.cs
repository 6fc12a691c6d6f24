/*
 * Contract for encrypting byte arrays and decrypting encrypted byte arrays.
 */
namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface IEncryptionService
    {
        byte[] Encrypt(byte[] bytes);

        byte[] Decrypt(byte[] encryptedBytes);
    }
}
