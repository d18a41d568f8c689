using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PdfView), typeof(PdfViewRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    /// <summary>
    /// Draws every page of the PDF file at Uri, one under the other, in a vertical scroll.
    /// </summary>
    public class PdfViewRenderer : ViewRenderer<PdfView, Android.Widget.ScrollView>
    {
        public PdfViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<PdfView> e)
        {
            base.OnElementChanged(e);

            if (Control == null && e.NewElement != null)
                SetNativeControl(new Android.Widget.ScrollView(Context));
            if (e.NewElement != null)
                ShowPdf();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == PdfView.UriProperty.PropertyName)
                ShowPdf();
        }

        /// <summary>
        /// Pages are drawn as wide as the view, or as the screen before the view is laid out; an
        /// empty or missing path leaves the view blank.
        /// </summary>
        void ShowPdf()
        {
            Control.RemoveAllViews();
            var path = Element.Uri;
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                return;

            var column = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
            var descriptor = ParcelFileDescriptor.Open(new Java.IO.File(path), ParcelFileMode.ReadOnly);
            var pdf = new PdfRenderer(descriptor);
            for (int i = 0; i < pdf.PageCount; i++)
            {
                var page = pdf.OpenPage(i);
                var width = Control.Width > 0 ? Control.Width : Resources.DisplayMetrics.WidthPixels;
                var bitmap = Bitmap.CreateBitmap(width, page.Height * width / page.Width, Bitmap.Config.Argb8888);
                bitmap.EraseColor(Android.Graphics.Color.White);
                page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
                // Only one page may be open at a time.
                page.Close();

                var image = new ImageView(Context) { AdjustViewBounds = true };
                image.SetImageBitmap(bitmap);
                column.AddView(image, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            }
            pdf.Close();
            descriptor.Close();
            Control.AddView(column);
        }
    }
}
