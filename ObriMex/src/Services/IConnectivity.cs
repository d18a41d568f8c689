/*
 * Declares one synchronous check, IsConnected, that reports connectivity as a plain boolean.
 */
namespace ObriMex.Services
{
    public interface IConnectivity
    {
        bool IsConnected();
    }
}
