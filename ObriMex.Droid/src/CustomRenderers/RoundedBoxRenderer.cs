/*
 * Paints RoundedBox itself as an antialiased rounded rectangle filled with its background color.
 * SetWillNotDraw(false) makes Android call Draw, and a CornerRadius change invalidates the view so
 * the corners are redrawn.
 */
using Android.Content;
using Android.Graphics;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RoundedBox), typeof(RoundedBoxRenderer))]
namespace ObriMex.Droid.CustomRenderers
{
    public class RoundedBoxRenderer : BoxRenderer
    {
        public RoundedBoxRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);

            this.SetWillNotDraw(false);
            this.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == RoundedBox.CornerRadiusProperty.PropertyName)
                this.Invalidate();
        }

        /// <summary>
        /// Base Draw is not called, so the rounded rectangle is all this view paints.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            var rRoundedBox = Element as RoundedBox;
            var rect = new Android.Graphics.Rect();
            var paint = new Paint { Color = rRoundedBox.BackgroundColor.ToAndroid(), AntiAlias = true };
            this.GetDrawingRect(rect);
            // CornerRadius is in Forms units and is scaled by the ratio of native pixels to
            // element width. A rect 300 px wide for an element 100 wide with radius 10 gives 30
            // px.
            var radius = (float)(rect.Width() / rRoundedBox.Width * rRoundedBox.CornerRadius);
            canvas.DrawRoundRect(new RectF(rect), radius, radius, paint);
        }
    }
}
