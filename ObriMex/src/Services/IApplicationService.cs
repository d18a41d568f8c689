/*
 * Declares a single call, CloseApplication, which takes no arguments and returns nothing.
 */
namespace ObriMex.Services
{
    public interface IApplicationService
    {
        void CloseApplication();
    }
}
