using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Gives a view the press feedback of a button: a short shrink and back when it is tapped (an
    /// entry: when it gets the focus). Its tap recognizer is kept on the view, so one instance can
    /// sit in a Style.
    /// </summary>
    public class ButtonAnimationBehavior : Behavior<View>
    {
        static readonly BindableProperty TapProperty = BindableProperty.CreateAttached("AnimationTap", typeof(TapGestureRecognizer), typeof(ButtonAnimationBehavior), null);

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            if (bindable is InputView)
            {
                bindable.Focused += OnFocused;
                return;
            }

            var tap = new TapGestureRecognizer();
            tap.Tapped += OnTapped;
            bindable.GestureRecognizers.Add(tap);
            bindable.SetValue(TapProperty, tap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.Focused -= OnFocused;
            if (bindable.GetValue(TapProperty) is TapGestureRecognizer tap)
            {
                bindable.GestureRecognizers.Remove(tap);
                bindable.ClearValue(TapProperty);
            }
            base.OnDetachingFrom(bindable);
        }

        static void OnFocused(object sender, FocusEventArgs e) => Animate((View)sender);

        static void OnTapped(object sender, EventArgs e) => Animate((View)sender);

        static async void Animate(View view)
        {
            await view.ScaleTo(0.95, 50);
            await view.ScaleTo(1, 50);
        }
    }
}
