/*
 * Styles CustomTextView's native entry. On SDK levels above 19, it swaps the background for the
 * textEntryShape drawable resource. It also centers text vertically and sets a 10-pixel left
 * inset.
 */
using Android.Content;
using Android.Views;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomTextView), typeof(TextViewCustomRenderer))]

namespace ObriMex.Droid.CustomRenderers
{
    public class TextViewCustomRenderer: EntryRenderer
    {
        public TextViewCustomRenderer(Context context): base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                if ((int)global::Android.OS.Build.VERSION.SdkInt > 19)
                    Control.Background = global::Android.App.Application.Context.GetDrawable(Resource.Drawable.textEntryShape);

                Control.Gravity = GravityFlags.CenterVertical;
                // These values are raw pixels, and setting them clears any top, right and bottom
                // padding.
                Control.SetPadding(10, 0, 0, 0);
            }
        }
    }
}
