/*
 * Tests the file-backed stores of the business layer. The field and resource mapping services
 * write CSV files, a later save merges into an existing file, and a load reads the rows back. The
 * credential service keeps an encrypted credential in isolated storage. Each test gets its own
 * temporary CSV path, which Dispose deletes. The credential test writes the fixed cred.dat entry
 * through IsolatedStorageFileService and reads the raw bytes to check that the token is not stored
 * as plain text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the fresh GUID name means no two tests
        /// share a CSV file.
        /// </summary>
        private readonly string _csvFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

        public void Dispose()
        {
            // File.Delete does not throw when the file does not exist, so a test that never wrote
            // the file still disposes cleanly.
            File.Delete(_csvFile);
        }

        /// <summary>
        /// This encryption only reverses byte order, and applying it twice restores the input, so
        /// Decrypt(Encrypt(x)) equals x. It lets the credential round trip be checked with an
        /// IEncryptionService other than EncryptionService.
        /// </summary>
        private class ReversedBytes : IEncryptionService
        {
            public byte[] Encrypt(byte[] bytes) => Enumerable.Reverse(bytes).ToArray();

            public byte[] Decrypt(byte[] encryptedBytes) => Enumerable.Reverse(encryptedBytes).ToArray();
        }

        [Fact]
        public void FieldMappingCsvIsSavedMergedAndLoaded()
        {
            var service = new FieldMappingService();
            service.SaveToFile(new List<FieldMapping>
            {
                new FieldMapping { SourceName = "Start", TargetLabel = "Start Date" },
                new FieldMapping { SourceName = "Text1", TargetLabel = "Tags" }
            }, _csvFile);

            // The second save merges with the file instead of overwriting it. text1 matches the
            // stored Text1 ignoring case, so that row's label becomes Description while the stored
            // spelling Text1 stays. Start is kept and Number1 is appended, which gives the three
            // rows asserted below.
            service.SaveToFile(new List<FieldMapping>
            {
                new FieldMapping { SourceName = "text1", TargetLabel = "Description" },
                new FieldMapping { SourceName = "Number1", TargetLabel = "Cost" }
            }, _csvFile);

            // The first line of the file is expected to be the header, not a mapping.
            Assert.Equal("Local Field Name,PPM Express Field Label", File.ReadLines(_csvFile).First());
            Assert.Equal(new[] { ("Start", "Start Date"), ("Text1", "Description"), ("Number1", "Cost") },
                service.LoadFromFile(_csvFile).Select(m => (m.SourceName, m.TargetLabel)));
        }

        [Fact]
        public void ResourceMappingCsvIsSavedMergedByNameAndEmailAndLoaded()
        {
            var service = new ResourceMappingService();
            service.SaveToFile(new List<ResourceMapping>
            {
                new ResourceMapping { SourceName = "Bob", SourceEmail = "bob@example.com", TargetName = "Robert", TargetEmail = "robert@example.com" },
                new ResourceMapping { SourceName = "Ann", SourceEmail = "", TargetName = "", TargetEmail = "" }
            }, _csvFile);

            // Rows match on name, ignoring case, together with email. ann with an empty email
            // fills Ann's empty targets. Bob with a different email does not match, so Bob keeps
            // Robert and a second Bob row is added.
            service.SaveToFile(new List<ResourceMapping>
            {
                new ResourceMapping { SourceName = "ann", SourceEmail = "", TargetName = "Ann Lee", TargetEmail = "ann@example.com" },
                new ResourceMapping { SourceName = "Bob", SourceEmail = "bob@other.example", TargetName = "Bobby", TargetEmail = "" }
            }, _csvFile);

            // A new service instance reads the file, so the result comes from the file alone. Ann
            // is expected first although Bob was saved first.
            Assert.Equal(new[] { ("Ann", "", "Ann Lee"), ("Bob", "bob@example.com", "Robert"), ("Bob", "bob@other.example", "Bobby") },
                new ResourceMappingService().LoadFromFile(_csvFile).Select(m => (m.SourceName, m.SourceEmail, m.TargetName)));
        }

        [Fact]
        public async Task CredentialIsStoredEncryptedAndReadBack()
        {
            var storage = new IsolatedStorageFileService();
            await new CredentialService(storage, new EncryptionService()).Save(new ApiCredential
            {
                TenantInfo = new TenantInfo { WebUrl = "http://127.0.0.1:5080", Region = "local", Tenant = "demo" },
                Token = "secret-token"
            }, default);

            // The raw bytes are read under the cred.dat name that the credential service is
            // expected to use.
            var stored = await storage.ReadAllBytes("cred.dat", default);
            var credential = await new CredentialService(storage, new EncryptionService()).GetCredential(default);
            // Overwriting the entry with plain bytes checks that GetCredential returns null, not
            // an exception, when the stored bytes are not a saved credential.
            await storage.Save(Encoding.UTF8.GetBytes("not encrypted"), "cred.dat", default);
            var unreadable = await new CredentialService(storage, new EncryptionService()).GetCredential(default);
            // Saving and reading again with ReversedBytes shows that the service works with
            // whichever IEncryptionService it is given.
            await new CredentialService(storage, new ReversedBytes()).Save(credential, default);
            var readWithAnotherEncryption = await new CredentialService(storage, new ReversedBytes()).GetCredential(default);

            Assert.DoesNotContain("secret-token", Encoding.UTF8.GetString(stored));
            Assert.Equal(("secret-token", "demo", "http://127.0.0.1:5080"), (credential.Token, credential.TenantInfo.Tenant, credential.TenantInfo.WebUrl));
            Assert.Null(unreadable);
            Assert.Equal("secret-token", readWithAnotherEncryption.Token);
        }
    }
}
