/*
 * Checks UtilCifrado's hash helpers against fixed hex digests, once for a temporary file and once
 * for a short text encoded as UTF-8.
 */
using System.IO;
using System.Security.Cryptography;
using HDigital.logica;
using Xunit;

namespace HDigital.Tests
{
    public class UtilCifradoTests
    {
        [Fact]
        public void huellaDeUnArchivo()
        {
            // GetTempFileName creates the file on disk, so the finally block deletes it even when
            // an assertion fails.
            string ruta = Path.GetTempFileName();
            try
            {
                File.WriteAllText(ruta, "abc");
                // Exact comparison means the helper must return lowercase hex without separators.
                Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad",
                    UtilCifrado.getFileHash<SHA256CryptoServiceProvider>(ruta));
                Assert.Equal("ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f",
                    UtilCifrado.getFileSHA512Hash(ruta));
            }
            finally
            {
                File.Delete(ruta);
            }
        }

        [Fact]
        public void huellaDeUnTextoUTF8()
        {
            // The ñ is non-ASCII, so this value depends on hashing the UTF-8 bytes.
            Assert.Equal("ed609ec59d78cc6ecd59eb2a69cfa6fd0aa161ba328c1a4d9142f8826fa1f834606746a13ef4812d7b1728c7af46f745ef383fa7abeeaa358280d80b8091eff4",
                UtilCifrado.getUTF8StringSHA512Hash("año"));
            Assert.Equal("aa15457d671c87e3ebd6367a0ed022b9",
                UtilCifrado.getUTF8StringHash<MD5CryptoServiceProvider>("año"));
        }
    }
}
