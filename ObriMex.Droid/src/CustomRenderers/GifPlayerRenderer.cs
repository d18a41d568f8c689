/*
 * Renders a GifPlayer on Android as a WebView with a transparent background, so whatever lies
 * behind the GIF shows through. The native WebView is created once, for the first element. The GIF
 * markup is loaded again whenever a new element arrives or the element's Source changes.
 */
using Android.Content;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(GifPlayer), typeof(GifPlayerRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    /// <summary>
    /// Plays the GIF named by Source from the app's assets in a transparent WebView, as wide as
    /// the view.
    /// </summary>
    public class GifPlayerRenderer : ViewRenderer<GifPlayer, Android.Webkit.WebView>
    {
        public GifPlayerRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<GifPlayer> e)
        {
            base.OnElementChanged(e);

            // Control is created only once, so a later element swap reuses the same WebView and
            // only reloads its content.
            if (Control == null && e.NewElement != null)
            {
                SetNativeControl(new Android.Webkit.WebView(Context));
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            if (e.NewElement != null)
                ShowGif();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == GifPlayer.SourceProperty.PropertyName)
                ShowGif();
        }

        void ShowGif()
        {
            // The base URL makes a relative Source, such as a bare file name, resolve inside the
            // app's assets folder. Source is inserted into the markup exactly as it is.
            Control.LoadDataWithBaseURL("file:///android_asset/",
                $"<html><body style='margin:0'><img src='{Element.Source}' style='width:100%'/></body></html>",
                "text/html", "utf-8", null);
        }
    }
}
