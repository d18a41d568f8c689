using System.Reflection;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Behavior that compares the text of an entry to a regular expression, to determine the validity of the input.
    /// </summary>
    public class RegexBehavior : Behavior<View>
    {
        /// <summary>
        /// Name of Text property.
        /// </summary>
        private const string TextProperty = "Text";

        /// <summary>
        /// Get or set regular expression for validation.
        /// </summary>
        public string Pattern { get; set; }

        /// <summary>
        /// Called when behavior was attached to a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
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
                if (text != null)
                {
                    // The pattern is read on every change, so a new Pattern applies from the next
                    // edit. Without ^ and $ anchors, IsMatch accepts a match anywhere in the text.
                    var regex = new System.Text.RegularExpressions.Regex(this.Pattern);
                    if (!regex.IsMatch(text))
                    {
                        // Only the last character is dropped. The new text raises this handler
                        // again, so trimming repeats one character at a time until the text
                        // matches or is empty.
                        view.SetText(text.Substring(0, text.Length > 0 ? text.Length - 1 : 0));
                    }
                }
            }
        }
    }
}
