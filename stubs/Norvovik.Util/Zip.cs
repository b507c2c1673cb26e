// Stand-in for Norvovik.Util.Zip of the maker's library: strings packed as GZip of their UTF-8 bytes.
// The central-server stand-in uses this same class, so both ends agree on the format.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Norvovik.Util
{
    public static class Zip
    {
        public static byte[] ZipString(string tekst)
        {
            var bajtovi = Encoding.UTF8.GetBytes(tekst ?? "");
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                    gz.Write(bajtovi, 0, bajtovi.Length);
                return ms.ToArray();
            }
        }

        /// <summary>Returns null when the bytes are not a packed string.</summary>
        public static string UnZipString(byte[] sadrzaj)
        {
            if (sadrzaj == null) return null;
            try
            {
                using (var gz = new GZipStream(new MemoryStream(sadrzaj), CompressionMode.Decompress))
                using (var sr = new StreamReader(gz, Encoding.UTF8))
                    return sr.ReadToEnd();
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }
    }
}
