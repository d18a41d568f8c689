/*
 * Launcher activity with the splash theme that starts MainActivity whenever it resumes. It copies
 * its intent extras, such as the push notification JSON from FirebaseNotificationService, so
 * MainActivity receives them. NoHistory keeps it out of the back stack.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

namespace ObriMex.Droid
{
    [Activity(Icon = "@drawable/icon", Theme = "@style/SplashTheme", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Android.Support.V7.App.AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();

            InvokeMainActivity();
        }

        void InvokeMainActivity()
        {
            Intent mainActivity = new Intent(this, typeof(MainActivity));
            // Extras are absent on a plain launcher start.
            if (Intent != null && Intent.Extras != null)
            {
                mainActivity.PutExtras(Intent.Extras);
            }
            StartActivity(mainActivity);
        }
    }
}
