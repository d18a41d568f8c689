/*
 * Reads a bundled asset file as text and strips line feeds and tabs.
 */
using Android.App;
using Android.Content;
using ObriMex.Utils;
using System.IO;
using System.Threading.Tasks;

namespace ObriMex.Droid.Utils
{
    public class FileStorage : IFileStorage
    {
        Context _context = Application.Context;

        /// <summary>
        /// Carriage returns and spaces are kept, so "a\r\n\tb" becomes "a\rb".
        /// </summary>
        public async Task<string> ReadAsString(string filename)
        {
            using (var asset = _context.Assets.Open(filename))
            using (var streamReader = new StreamReader(asset))
            {
                // transform to string
                var content = await streamReader.ReadToEndAsync();

                // remove unnecessary characters and return
                return content.Replace("\n", "").Replace("\t", "");
            }
        }
    }
}
