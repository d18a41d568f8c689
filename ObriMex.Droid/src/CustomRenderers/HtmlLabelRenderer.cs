/*
 * Android renderer for HtmlLabel that parses the label's Text as HTML in compact mode and puts the
 * resulting styled text on the native TextView as a spannable buffer. The conversion happens in
 * OnElementChanged, when an element is attached.
 */
using Android.Content;
using Android.Text;
using Android.Widget;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(HtmlLabel), typeof(HtmlLabelRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class HtmlLabelRenderer : LabelRenderer
    {
        public HtmlLabelRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            HtmlLabel customLabel = (HtmlLabel)Element;
            // Element is null when the renderer is being detached, so there is nothing to render.
            if (customLabel == null)
            {
                return;
            }

            Control.SetText(Html.FromHtml(Element.Text, FromHtmlOptions.ModeCompact), TextView.BufferType.Spannable);
        }

    }
}
