/*
 * Hashes text or file contents and returns the digest as a lowercase hex string. The text
 * overloads encode the string with the given Encoding (UTF-8 unless another is chosen) and hash
 * the bytes. The file overloads open the path read-only and hash the stream. Every path ends in
 * one of the two getHash methods, which create and dispose a new algorithm instance per call, so
 * calls share no hashing state.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace HDigital.logica
{
    class UtilCifrado
    {
        public static string getUTF8StringSHA512Hash(string value)
        {
            return getHash<System.Security.Cryptography.SHA512CryptoServiceProvider, System.Text.UTF8Encoding>(value);
        }

        public static string getUTF8StringHash<T>(string value) where T : System.Security.Cryptography.HashAlgorithm, new()
        {
            return getHash<T, System.Text.UTF8Encoding>(value);
        }

        public static string getFileSHA512Hash(string ruta)
        {
            // Other readers may keep the file open, and the using block closes the stream even
            // when hashing throws.
            using (var stream = new FileStream(ruta, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan))
            {
                return getHash<System.Security.Cryptography.SHA512CryptoServiceProvider>(stream);
            }
        }

        public static string getFileHash<T>(string ruta) where T : System.Security.Cryptography.HashAlgorithm, new()
        {
            using (var stream = new FileStream(ruta, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan))
            {
                return getHash<T>(stream);
            }
        }

        public static string getHash<T>(Stream stream) where T : System.Security.Cryptography.HashAlgorithm, new()
        {
            StringBuilder sb = new StringBuilder();

            using (T hash = new T())
            {
                // Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 64 bytes
                // of a SHA-512 digest give 128 characters.
                foreach (byte b in hash.ComputeHash(stream))
                    sb.Append(b.ToString("x2"));
            }

            return sb.ToString();
        }



        public static string getHash<T, Y>(string value) where T : System.Security.Cryptography.HashAlgorithm, new()
                                where Y : System.Text.Encoding, new()
        {
            //convierto el string en una secuencia de bytes
            byte[] data = new Y().GetBytes(value);

            //creo un Stringbuilder para hacconformar el hash
            StringBuilder sb = new StringBuilder();

            //creo el hash indicado por parámetro
            using (T hash = new T())
            {
                foreach (byte b in hash.ComputeHash(data))
                    sb.Append(b.ToString("x2"));
            }

            //devuelvo el hash calculado
            return sb.ToString();
        }


    }
}
