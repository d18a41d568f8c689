/*
 * Closes the application by killing its own process immediately.
 */
using Android.OS;
using ObriMex.Services;

namespace ObriMex.Droid.Services
{
    public class ApplicationService :IApplicationService
    {
        public void CloseApplication()
        {
            Process.KillProcess(Process.MyPid());
        }
    }

}
