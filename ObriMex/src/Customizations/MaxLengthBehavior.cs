using System.Reflection;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Behavior that limits the number of characters entered in an editor or entry.
    /// </summary>
    public class MaxLengthBehavior : Behavior<View>
    {
        /// <summary>
        /// Name of Text property.
        /// </summary>
        private const string TextProperty = "Text";

        /// <summary>
        /// Get or set maximum allowed number of characters.
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// Called when behavior was attached to a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // Subscribes only when a Text property is found. Detaching repeats the same check so
            // the unsubscribe matches.
            if (bindable.GetProperty(TextProperty) != null)
            {
                bindable.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Called when behavior has been detached from a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);
            if (bindable.GetProperty(TextProperty) != null)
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
            if (e.PropertyName == TextProperty)
            {
                View view = (View)sender;
                var text = view.GetText();
                // Null text is left alone. MaxLength defaults to 0, so unless it is set, any text
                // is cut to empty.
                if (text != null && text.Length > this.MaxLength)
                {
                    // Setting the text raises this handler again. The shorter text then passes the
                    // length check and the loop stops.
                    view.SetText(text.Substring(0, this.MaxLength));
                }
            }
        }
    }
}
