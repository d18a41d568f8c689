/*
 * Replaces the renderer for every Xamarin.Forms ListView in the app and hides the native vertical
 * scroll bar once the control exists.
 */
using Android.Content;
using Android.App;
using ObriMex.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views;

[assembly: ExportRenderer(typeof(ListView), typeof(ListViewCustomRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class ListViewCustomRenderer : ListViewRenderer
    {
        public ListViewCustomRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            // Scrolling still works; only the bar indicator is hidden.
            if (Control != null)
            {
                ((Android.Views.View)Control).VerticalScrollBarEnabled = false;
            }
        }
    }
}
