using System.IO;
using System.IO.Compression;
using System.Text;

namespace Jalmevia.Common
{
    public static class Compression
    {
        /// <summary>
        /// Decomprime i byte GZip inviati dal web service con zip=1 e restituisce il testo UTF-8.
        /// </summary>
        public static string UnZip(byte[] data)
        {
            using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
