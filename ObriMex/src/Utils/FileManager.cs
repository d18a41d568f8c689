/*
 * Resolves file names against the app's personal folder and saves, checks or deletes files there.
 * The methods that return a Task do their work synchronously and hand back a completed task.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace ObriMex.Utils
{
    /// <summary>
    /// Files that the app keeps in its personal folder, such as the bill PDF.
    /// </summary>
    public static class FileManager
    {
        public static string GetFilePathFromRoot(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
        }

        public static async Task SavePDFFileAsync(string fileName, Stream stream)
        {
            // File.Create overwrites any existing file with the same name.
            using (var file = File.Create(GetFilePathFromRoot(fileName)))
            {
                // Copies from the stream's current position to its end.
                await stream.CopyToAsync(file);
            }
        }

        public static Task<bool> ExistsAsync(string fileName)
        {
            return Task.FromResult(File.Exists(GetFilePathFromRoot(fileName)));
        }

        public static Task<bool> DeleteFile(string fileName)
        {
            var path = GetFilePathFromRoot(fileName);
            // false tells the caller there was nothing to delete.
            if (!File.Exists(path))
                return Task.FromResult(false);

            File.Delete(path);
            return Task.FromResult(true);
        }
    }
}
