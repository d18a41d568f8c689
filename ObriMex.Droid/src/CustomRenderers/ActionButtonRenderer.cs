/*
 * Renders ActionButton as a flat, mixed-case button whose text and border always share one color:
 * the text color when enabled, the disabled color when not, and the tap color while a finger is
 * down. OnElementChanged subscribes to the native Touch event, paints once, and removes elevation
 * and the pressed-state animator. An IsEnabled change repaints. Touch up restores the state color
 * and raises Clicked through IButtonController. Dispose unsubscribes before the base tears the
 * control down.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Support.V4.View;
using ObriMex.Customizations;
using ObriMex.Droid.CustomRenderers;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ActionButton), typeof(ActionButtonRenderer))]

namespace ObriMex.Droid.CustomRenderers
{
    public class ActionButtonRenderer : ButtonRenderer
    {
        public ActionButtonRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            // Setup runs only when an element is first attached, so a renderer that is handed a
            // replacement element never subscribes OnTouch a second time.
            if (e.OldElement != null || e.NewElement == null)
            {
                return;
            }

            if (e.NewElement != null)
            {
                Control.Touch += OnTouch;
            }

            SetColor();
            Control.SetAllCaps(false);

            ViewCompat.SetElevation(Control, 0);
            
            // Clearing the animator on SDK levels above 21 stops the default press animation from
            // raising the button and bringing back a shadow.
            if ((int)global::Android.OS.Build.VERSION.SdkInt > 21)
            {
                Control.StateListAnimator = null;
            }
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName.Equals("IsEnabled"))
            {
                SetColor();
            }
        }

        /// <summary>
        /// A color equal to new Color() means no color was given, so the enabled state chooses
        /// between TextColor and DisabledColor.
        /// </summary>
        private void SetColor(Color color = new Color())
        {
            var actionButton = Element as ActionButton;

            if (color == new Color())
            {
                color = actionButton.IsEnabled ? actionButton.TextColor : actionButton.DisabledColor;
            }

            Control.SetTextColor(color.ToAndroid());
            SetBorder(color);
        }

        /// <summary>
        /// Builds a new rectangle drawable on every call and replaces the whole background, so no
        /// fill is set and only the stroke shows. BorderWidth is truncated, so 1.9 becomes a
        /// 1-pixel stroke.
        /// </summary>
        private void SetBorder(Color borderColor)
        {
            var actionButton = Element as ActionButton;
            // add border
            var gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            gradientDrawable.SetCornerRadius(actionButton.CornerRadius);
            gradientDrawable.SetStroke((int)actionButton.BorderWidth, borderColor.ToAndroid());
            Control.Background = gradientDrawable;
        }

        /// <summary>
        /// Down paints TapColor; Up restores the state color and sends the click from here. Other
        /// actions, such as Move, change nothing.
        /// </summary>
        private void OnTouch(object sender, TouchEventArgs e)
        {
            var actionButton = Element as ActionButton;

            if (e.Event.Action == MotionEventActions.Down)
            {
                SetColor(actionButton.TapColor);
            }
            else if (e.Event.Action == MotionEventActions.Up)
            {
                SetColor();
                (Element as IButtonController)?.SendClicked();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (Control != null)
            {
                Control.Touch -= OnTouch;
            }
            base.Dispose(disposing);
        }
    }
}
