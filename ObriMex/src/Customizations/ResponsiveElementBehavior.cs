using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Scales a view's width or height request by the screen size relative to a reference size. A
    /// reference of 0 or less disables that axis.
    /// </summary>
    public class ResponsiveElementBehavior : Behavior<View>
    {
       public double WidthReference { get; set; }
       public double HeightReference { get; set; }
       // One behavior in a style serves many views, so each view keeps its own unscaled requests.
       private readonly ConditionalWeakTable<View, double[]> baseRequests = new ConditionalWeakTable<View, double[]>();
        
        /// <summary>
        /// Called when behavior was attached to a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Called when behavior has been detached from a view.
        /// </summary>
        /// <param name="bindable">View instance.</param>
        protected override void OnDetachingFrom(View bindable)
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
            if (e.PropertyName == "Height" || e.PropertyName == "Width")
            {
                View element = (View)sender;
                // Unsubscribing first keeps the request change made below from re-entering this
                // handler.
                element.PropertyChanged -= OnPropertyChanged;
                var baseRequest = baseRequests.GetValue(element, view => new[] { view.WidthRequest, view.HeightRequest });
                if (e.PropertyName == "Height" && HeightReference > 0)
                {
                    // Example: ScreenHeight 640, HeightReference 320 and WidthRequest 50 give a
                    // WidthRequest of 100.
                    element.WidthRequest = (App.ScreenHeight / HeightReference) * baseRequest[0];
                }
                if (e.PropertyName == "Width" && WidthReference > 0)
                {
                    element.HeightRequest = (App.ScreenWidth / WidthReference) * baseRequest[1];
                }
                // The handler is re-attached after 100 ms, so size changes that happen within that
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
