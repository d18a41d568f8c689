/*
 * Passes the test drive manager, the settings and true to BaseChangePlanPopup, and adds nothing
 * else.
 */
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveChangePlanViewModel : BaseChangePlanPopup
    {
        public TestDriveChangePlanViewModel(ITestDriveManager testDriveManager, ISettings settings) : base(testDriveManager, settings, true)
        {
        }
    }
}
