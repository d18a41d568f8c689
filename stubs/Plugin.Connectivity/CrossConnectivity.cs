// Stand-in for the Xam.Plugin.Connectivity package (not served by any registry): the device is
// taken as connected.
namespace Plugin.Connectivity
{
    public class ConnectivityState
    {
        public bool IsConnected { get; } = true;
    }

    public static class CrossConnectivity
    {
        public static ConnectivityState Current { get; } = new ConnectivityState();
    }
}
