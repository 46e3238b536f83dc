/*
 * Tests the code mapping of PasswordForm.DecryptString and the data file round trip. A
 * CaltabexData written through an AES encryptor with DataCrypt's key and IV must read back its one
 * Protect row. A file with its last byte flipped, or written as plain XML, must fail to read.
 */
using System.IO;
using System.Security.Cryptography;
using Caltabex.Forms.DescryptFile;
using RemoteInterface.Server;
using ToolsLibrary;
using Xunit;

namespace Caltabex.Tests
{
    public class DataTests
    {
        [Fact]
        public void DecryptStringMapsAndReversesTheCode()
        {
            Assert.Equal("625V-VH7V-9H9D", PasswordForm.DecryptString("ADFD-Z4FV-V2N3"));
        }

        [Fact]
        public void ArsFileReadsBackItsProtectRow()
        {
            var written = new CaltabexData();
            written.Protect.Rows.Add("625V-VH7V-9H9D");
            var path = Path.GetTempFileName();
            try
            {
                using (var aes = Aes.Create())
                using (var file = File.Create(path))
                using (var stream = new CryptoStream(file, aes.CreateEncryptor(DataCrypt.Key, DataCrypt.IV), CryptoStreamMode.Write))
                {
                    written.WriteXml(stream);
                }
                var read = new CaltabexData();
                DataCrypt.ReadXml(read, path);
                Assert.Equal("625V-VH7V-9H9D", Assert.Single(read.Protect).PASSWORD);

                var bytes = File.ReadAllBytes(path);
                // Flipping a bit of the last ciphertext block garbles the final decrypted block,
                // so the padding check or XML parsing fails.
                bytes[bytes.Length - 1] ^= 1;
                File.WriteAllBytes(path, bytes);
                Assert.ThrowsAny<System.Exception>(() => DataCrypt.ReadXml(new CaltabexData(), path));

                // Plain XML written over the file is not valid ciphertext for that key, so reading
                // it must also throw.
                written.WriteXml(path);
                Assert.ThrowsAny<System.Exception>(() => DataCrypt.ReadXml(new CaltabexData(), path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
