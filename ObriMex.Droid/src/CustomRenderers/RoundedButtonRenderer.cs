/*
 * Renders RoundedButton as a rounded rectangle. When enabled, it shows a left-to-right
 * StartColor-to-EndColor gradient, a raised shadow and TextColor. When disabled, it shows a flat
 * DisabledColor with DisabledTextColor. A TouchListener forwards touches to ButtonTouched: touch
 * down flattens the button in ActiveColor, and touch up restores the gradient and raises Clicked.
 * That enabled/disabled state is applied on attach and again when IsEnabled or Style changes.
 * SetColors creates the background drawable once and afterwards only recolors it.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RoundedButton), typeof(RoundedButtonRenderer))]

namespace ObriMex.Droid.CustomRenderers
{
    public class RoundedButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Elevation in pixels for the enabled, untouched state. SetElevation forces it to zero
        /// when ShadowColorEnabled is transparent.
        /// </summary>
        private const float CustomElevation = 10.0f;

        public RoundedButtonRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            // Runs only on first attach, so a replacement element does not get a second touch
            // listener.
            if (e.OldElement != null || e.NewElement == null)
            {
                return;
            }

            // add touch listener
            if (e.NewElement != null)
            {
                // The listener consumes every touch, so clicks reach the element only through
                // ButtonTouched.
                Control.SetOnTouchListener(new TouchListener(this));
            }

            var rButton = Element as RoundedButton;

            if (rButton.IsEnabled)
            {
                SetColors(rButton.StartColor, rButton.EndColor);
                SetElevation(CustomElevation);
                Control.SetTextColor(rButton.TextColor.ToAndroid());
            }
            else
            {
                SetColor(rButton.DisabledColor);
                SetElevation(0.0f);
                Control.SetTextColor((rButton.DisabledTextColor.ToAndroid()));
            }

            Control.SetAllCaps(false);
            // Only the bottom gets padding, 5 raw pixels; the other sides are set to zero.
            Control.SetPadding(0, 0, 0, 5);
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only these two properties trigger a repaint here; a change to a color property alone
            // leaves the current colors in place.
            if (e.PropertyName.Equals("IsEnabled") || e.PropertyName.Equals("Style"))
            {
                var rButton = Element as RoundedButton;

                if (rButton.IsEnabled)
                {
                    SetColors(rButton.StartColor, rButton.EndColor);
                    SetElevation(CustomElevation);
                    Control.SetTextColor(rButton.TextColor.ToAndroid());
                }
                else
                {
                    SetColor(rButton.DisabledColor);
                    SetElevation(0.0f);
                    Control.SetTextColor((rButton.DisabledTextColor.ToAndroid()));
                }
            }
        }

        public void ButtonTouched(Android.Views.View v, MotionEvent e)
        {
            var rButton = Element as RoundedButton;

            if (e.Action == MotionEventActions.Down)
            {
                SetColor(rButton.ActiveColor);
                SetElevation(0.0f);
            }
            else if (e.Action == MotionEventActions.Up)
            {
                SetColors(rButton.StartColor, rButton.EndColor);
                SetElevation(CustomElevation);
                (rButton as IButtonController)?.SendClicked();
            }
        }

        /// <summary>
        /// Reuses the background when it is already a GradientDrawable and only swaps its colors.
        /// Otherwise it builds one with the shape, AndroidBorderRadius and stroke. Radius and
        /// border are therefore fixed by the first call.
        /// </summary>
        private void SetColors(Color startColor, Color endColor)
        {
            int[] colors = { startColor.ToAndroid(), endColor.ToAndroid() };

            var gradientDrawable = Control.Background as GradientDrawable;

            if (gradientDrawable == default(GradientDrawable))
            {
                var rButton = Element as RoundedButton;

                gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.LeftRight, colors);
                gradientDrawable.SetGradientType(GradientType.LinearGradient);
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(rButton.AndroidBorderRadius);
                gradientDrawable.SetStroke((int)rButton.BorderWidth, rButton.BorderColor.ToAndroid());
                Control.Background = gradientDrawable;
            }
            else
            {
                gradientDrawable.SetColors(colors);
            }

        }

        /// <summary>
        /// A solid color is drawn as a gradient whose two ends are equal.
        /// </summary>
        private void SetColor(Color color)
        {
            SetColors(color, color);
        }

        private void SetElevation(float elevation)
        {
            var rButton = Element as RoundedButton;
            // A transparent ShadowColorEnabled turns off the shadow for every caller, including
            // the enabled and released states.
            if (rButton.ShadowColorEnabled == Color.Transparent)
            {
                elevation = 0.0f;
            }
            Android.Support.V4.View.ViewCompat.SetElevation(Control, elevation);

            if ((int)global::Android.OS.Build.VERSION.SdkInt > 21)
            {
                Control.StateListAnimator = null;
            }
        }

        /// <summary>
        /// Derives from Java.Lang.Object so Android can hold it as a native touch listener; it
        /// keeps a reference to its renderer.
        /// </summary>
        private class TouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
        {
            private RoundedButtonRenderer _buttonRenderer;

            public TouchListener(RoundedButtonRenderer buttonRenderer) : base() { _buttonRenderer = buttonRenderer; }

            public bool OnTouch(Android.Views.View v, MotionEvent e)
            {
                _buttonRenderer.ButtonTouched(v, e);
                // Returning true marks the touch as handled.
                return true;
            }
        }
    }
}
