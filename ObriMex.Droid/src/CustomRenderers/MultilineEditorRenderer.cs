/*
 * Gives MultilineEditor's native text field a rounded background filled with the element's
 * background color and outlined with its border width and color. It then applies the element's
 * Padding, converted from dp to pixels.
 */
using Android.Content;
using Android.Graphics.Drawables;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using ObriMex.Droid.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MultilineEditor), typeof(MultilineEditorRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class MultilineEditorRenderer: EditorRenderer
    {
        public MultilineEditorRenderer(Context context): base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            
            if (Control != null)
            {
                var editor = Element as MultilineEditor;
                var gradientDrawable = new GradientDrawable();
                gradientDrawable.SetColor(editor.BackgroundColor.ToAndroid());
                // CornerRadius and BorderWidth go to the drawable unconverted, so they are read as
                // raw pixels, unlike the padding.
                gradientDrawable.SetCornerRadius(editor.CornerRadius);
                gradientDrawable.SetStroke(editor.BorderWidth, editor.BorderColor.ToAndroid());
                Control.SetBackground(gradientDrawable);

                // Each side is truncated to int before conversion. A Left of 7.5 becomes 7 dp,
                // which is 14 px at a density of 2.0.
                var paddingLeft = DisplayMetricsHelper.DpToPx(Context, (int)editor.Padding.Left);
                var paddingTop = DisplayMetricsHelper.DpToPx(Context, (int)editor.Padding.Top);
                var paddingRight = DisplayMetricsHelper.DpToPx(Context, (int)editor.Padding.Right);
                var paddingBottom = DisplayMetricsHelper.DpToPx(Context, (int)editor.Padding.Bottom);
                
                Control.SetPadding(paddingLeft, paddingTop, paddingRight, paddingBottom);
            }
        }
    }
}
