/*
 * Declares one asynchronous call that reads the file with the given filename as a string.
 */
using System.Threading.Tasks;

namespace ObriMex.Utils
{
    public interface IFileStorage
    {
        Task<string> ReadAsString(string filename);
    }
}
