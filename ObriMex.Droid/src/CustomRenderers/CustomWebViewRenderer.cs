/*
 * Configures the native WebView behind CustomWebView so pages can be pinch-zoomed without
 * on-screen zoom buttons and are laid out with a wide viewport. The page opens zoomed out to fit
 * only when ScalePageToFit is true. The settings are applied whenever OnElementChanged finds an
 * element.
 */
using Android.Content;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomWebView), typeof(CustomWebViewRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class CustomWebViewRenderer: WebViewRenderer
    {
        public CustomWebViewRenderer(Context context): base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (Element != null)
            {
                ManageScalePage();
            }
        }

        void ManageScalePage()
        {
            if (Control != null)
            {
                var customWebView = Element as CustomWebView;
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.LoadWithOverviewMode = customWebView.ScalePageToFit;
                Control.Settings.UseWideViewPort = true;
            }
        }
    }
}
