using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RemoteInterface.Server
{
    /// <summary>
    /// An .ars file is a data set's XML encrypted with AES (CBC, PKCS7) under the fixed key and IV below.
    /// </summary>
    public static class DataCrypt
    {
        internal static readonly byte[] Key = Encoding.ASCII.GetBytes("CaltabexServerDataFileKey-2016-A");
        internal static readonly byte[] IV = Encoding.ASCII.GetBytes("CaltabexServerIV");

        public static void ReadXml(DataSet data, string fileName)
        {
            using (var aes = Aes.Create())
            using (var file = File.OpenRead(fileName))
            using (var stream = new CryptoStream(file, aes.CreateDecryptor(Key, IV), CryptoStreamMode.Read))
            {
                data.ReadXml(stream);
            }
        }
    }
}
