/*
 * Declares read-only device facts (platform, model, power saving and font size) and two
 * asynchronous ways to launch an app by URI, each returning a boolean.
 */
using System.Threading.Tasks;

namespace ObriMex.Utils
{
    public interface IDeviceInfo
    {
        bool IsAndroid { get; }
        string Model { get; }
        bool IsPowerSaveMode { get; }
        bool HasBigFontSizeSet { get; }
        string FontSize { get; }

        Task<bool> TryLaunchApp(string uri);
        Task<bool> LaunchAppAsync(string uri);
    }
}
