using System;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Behavior that allow to change your font size in based of Screen width of the device.
    /// </summary>
    public class ResponsiveFontBehavior : Behavior<View>
    {
        /// <summary>
        /// Name of FontSize property.
        /// </summary>
        private const string FontSizeProperty = "FontSize";

        /// <summary>
        /// Called when behavior was attached to a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // Acts only when a FontSize property is found, and scales the current size once at
            // attach time.
            if (bindable.GetProperty(FontSizeProperty) != null)
            {
                bindable.PropertyChanged += OnPropertyChanged;
                OnPropertyChanged(bindable, new System.ComponentModel.PropertyChangedEventArgs(FontSizeProperty));
            }
        }

        /// <summary>
        /// Called when behavior has been detached from a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);
            if (bindable.GetProperty(FontSizeProperty) != null)
            {
                bindable.PropertyChanged -= OnPropertyChanged;
            }
        }

        /// <summary>
        /// Called when a property of a view has been changed.
        /// </summary>
        /// <param name="sender">View instance.</param>
        /// <param name="e">Event arguments.</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only screens narrower than 360 are affected. Wider screens keep the size as set.
            if (e.PropertyName == FontSizeProperty && App.ScreenWidth < 360)
            {
                View element = (View)sender;
                // Detaching before setting the size keeps the change made here from scaling the
                // font a second time.
                element.PropertyChanged -= OnPropertyChanged;
                // Example: 16 becomes 12. Every later FontSize change is scaled again by 0.75.
                element.SetFontSize(element.GetFontSize() * 0.75);
                // The handler is re-attached after 100 ms, so FontSize changes made within that
                // window are not scaled.
                Task.Run(async () =>
                {
                    await Task.Delay(100);
                    element.PropertyChanged += OnPropertyChanged;
                });
            }
        }
    }
}
