using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Behavior that switches a label to a smaller font size when its text reaches a given length.
    /// </summary>
    public class ResizeTextBehavior : Behavior<Label>
    {
        /// <summary>
        /// Name of Text property.
        /// </summary>
        private const string TextProperty = "Text";

        /// <summary>
        /// Get or set the text length from which the small font size is used.
        /// </summary>
        public int ResizeLength { get; set; }
        public double FontSize { get; set; }
        public double SmallFontSize { get; set; }

        /// <summary>
        /// Called when behavior was attached to a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnAttachedTo(Label bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnPropertyChanged;  
        }

        /// <summary>
        /// Called when behavior has been detached from a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnDetachingFrom(Label bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.PropertyChanged -= OnPropertyChanged;
            
        }

        /// <summary>
        /// Called when a property of a view has been changed.
        /// </summary>
        /// <param name="sender">View instance.</param>
        /// <param name="e">Event arguments.</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Text changes are handled, so the text a label already has when the behavior is
            // attached is not sized until it next changes.
            if (e.PropertyName == TextProperty)
            {
                Label label = (Label)sender;
                // The boundary counts as long: with ResizeLength 20, a 20-character text gets
                // SmallFontSize. Null text gets FontSize.
                if (label.Text != null && label.Text.Length >= this.ResizeLength)
                {
                    label.FontSize = SmallFontSize;
                }
                else
                {
                    label.FontSize = FontSize;
                }
                
            }
        }
    }
}
