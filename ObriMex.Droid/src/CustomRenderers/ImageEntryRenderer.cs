/*
 * Android renderer for ImageEntry that decorates the native edit text with three things. It places
 * an optional drawable, scaled to ImageWidth by ImageHeight, on the left or right. It tints the
 * background with BorderColor, switching to FocusedColor while focused. It centres the text
 * vertically. The element field holds the entry whose focus events are hooked, so Dispose can
 * unhook them.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Java.Lang;
using ObriMex.Customizations;
using ObriMex.Droid;
using ObriMex.Droid.Utils;
using System.ComponentModel;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Widget.TextView;

[assembly: ExportRenderer(typeof(ImageEntry), typeof(ObriMex.Droid.CustomRenderers.ImageEntryRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class ImageEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Also read by GetDrawable for the image size, so it is set before GetDrawable runs.
        /// </summary>
        ImageEntry element;

        public ImageEntryRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement is ImageEntry oldElement)
            {
                oldElement.Focused -= OnFocusChanged;
                oldElement.Unfocused -= OnFocusChanged;
            }

            // Setup runs only on a first attach. When an old element exists, the method returns
            // after unhooking it, and a null new element means detaching.
            if (e.OldElement != null || e.NewElement == null)
            {
                return;
            }

            element = (ImageEntry)Element;
            FormsEditText androidEditText = Control;
            // No drawable is set when Image is empty or when ImageAlignment is neither Left nor
            // Right.
            if (!string.IsNullOrEmpty(element.Image))
            {
                switch (element.ImageAlignment)
                {
                    case ImageAlignment.Left:
                        androidEditText.SetCompoundDrawablesWithIntrinsicBounds(GetDrawable(element.Image), null, null, null);
                        break;
                    case ImageAlignment.Right:
                        androidEditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, GetDrawable(element.Image), null);
                        break;
                }
            }

            // Gap between the drawable and the text, in pixels.
            androidEditText.CompoundDrawablePadding = 15;
            // SrcAtop recolours the background drawable's opaque area with BorderColor.
            Control.Background.SetColorFilter(element.BorderColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
            Control.TextAlignment = Android.Views.TextAlignment.Gravity;
            Control.Gravity = Android.Views.GravityFlags.CenterVertical;
            // Handlers are removed when the element is replaced or the renderer is disposed.
            element.Focused += OnFocusChanged;
            element.Unfocused += OnFocusChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && element != null)
            {
                element.Focused -= OnFocusChanged;
                element.Unfocused -= OnFocusChanged;
                element = null;
            }

            base.Dispose(disposing);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only a BorderColor change retints the background; the alignment is reapplied after
            // every property change.
            if (e.PropertyName.Equals("BorderColor"))
            {
                var imageEntry = (ImageEntry)sender;
                Control.Background.SetColorFilter(imageEntry.BorderColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
            }

            Control.TextAlignment = Android.Views.TextAlignment.Gravity;
            Control.Gravity = Android.Views.GravityFlags.CenterVertical;
        }

        /// <summary>
        /// Shared by Focused and Unfocused; ev.IsFocused picks FocusedColor or BorderColor.
        /// </summary>
        void OnFocusChanged(object sender, FocusEventArgs ev)
        {
            element = (ImageEntry)Element;
            Control.Background.SetColorFilter(ev.IsFocused ? element.FocusedColor.ToAndroid() : element.BorderColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
        }

        BitmapDrawable GetDrawable(string imageEntryImage)
        {
            // The image string becomes a lowercase resource name, e.g. "Images/Search.png" becomes
            // "search". It must name a bitmap drawable, since the result is cast to
            // BitmapDrawable.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(imageEntryImage).ToLower();
            int drawableId = Resources.GetIdentifier(fileName, "drawable", Context.PackageName);
            var drawable = ContextCompat.GetDrawable(Context, drawableId);
            var bitmap = ((BitmapDrawable)drawable).Bitmap;
            // The dp sizes are converted to pixels, and the bitmap is rescaled with filtering to
            // exactly that size.
            var newWidth = DisplayMetricsHelper.DpToPx(Context, element.ImageWidth);
            var newHeight = DisplayMetricsHelper.DpToPx(Context, element.ImageHeight);

            return new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(bitmap, newWidth, newHeight, true));
        }
    }
}
