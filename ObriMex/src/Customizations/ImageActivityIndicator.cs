/*
 * Shows one image that swaps and spins with IsRunning, and can run a command when tapped.
 * UpdateImage picks the image for the current state. IsRunningChanged starts or stops a named
 * rotation animation on the inner image. The single tap recognizer built in the constructor is
 * added to or removed from the view as AllowTap changes.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// An image used as activity indicator: ImageStopped at rest; ImageLoading, turning once every
    /// Speed milliseconds, while IsRunning. A tap runs Command when AllowTap is true; else the tap
    /// is left to what holds the indicator.
    /// </summary>
    public class ImageActivityIndicator : ContentView
    {
        /// <summary>
        /// A single animation name lets AbortAnimation stop exactly the spin that IsRunningChanged
        /// started.
        /// </summary>
        const string SpinAnimation = "Spin";

        public static readonly BindableProperty ImageStoppedProperty = BindableProperty.Create(nameof(ImageStopped), typeof(string), typeof(ImageActivityIndicator), null, propertyChanged: ImageChanged);
        public static readonly BindableProperty ImageLoadingProperty = BindableProperty.Create(nameof(ImageLoading), typeof(string), typeof(ImageActivityIndicator), null, propertyChanged: ImageChanged);
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(ImageActivityIndicator), false, propertyChanged: IsRunningChanged);
        public static readonly BindableProperty AllowTapProperty = BindableProperty.Create(nameof(AllowTap), typeof(bool), typeof(ImageActivityIndicator), true, propertyChanged: AllowTapChanged);
        /// <summary>
        /// Speed has no callback, so a new value takes effect the next time IsRunning turns true.
        /// </summary>
        public static readonly BindableProperty SpeedProperty = BindableProperty.Create(nameof(Speed), typeof(int), typeof(ImageActivityIndicator), 1000);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageActivityIndicator), null);

        public string ImageStopped { get => (string)GetValue(ImageStoppedProperty); set => SetValue(ImageStoppedProperty, value); }
        public string ImageLoading { get => (string)GetValue(ImageLoadingProperty); set => SetValue(ImageLoadingProperty, value); }
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
        public bool AllowTap { get => (bool)GetValue(AllowTapProperty); set => SetValue(AllowTapProperty, value); }
        public int Speed { get => (int)GetValue(SpeedProperty); set => SetValue(SpeedProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        readonly Image image = new Image { Aspect = Aspect.AspectFit };
        readonly TapGestureRecognizer tap;

        public ImageActivityIndicator()
        {
            Content = image;
            // The recognizer is kept in a field so AllowTapChanged can add and remove the same
            // instance.
            tap = new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    if (Command != null && Command.CanExecute(null))
                        Command.Execute(null);
                })
            };
            // The recognizer is added here because AllowTap defaults to true and its callback does
            // not fire for the default value.
            GestureRecognizers.Add(tap);
        }

        static void AllowTapChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var indicator = (ImageActivityIndicator)bindable;
            // The callback runs only when the value actually changes, so switching AllowTap back
            // to true never adds the recognizer twice.
            if ((bool)newValue) indicator.GestureRecognizers.Add(indicator.tap);
            else indicator.GestureRecognizers.Remove(indicator.tap);
        }

        static void ImageChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageActivityIndicator)bindable).UpdateImage();

        static void IsRunningChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var indicator = (ImageActivityIndicator)bindable;
            indicator.UpdateImage();
            if (indicator.IsRunning)
            {
                // Each pass rotates from 0 to 360 degrees over Speed milliseconds, clamped to at
                // least 1. For example, Speed 1000 gives one turn per second, and the repeat
                // callback starts another pass while IsRunning is still true.
                indicator.image.Animate(SpinAnimation, new Animation(angle => indicator.image.Rotation = angle, 0, 360),
                    length: (uint)System.Math.Max(1, indicator.Speed), repeat: () => indicator.IsRunning);
            }
            else
            {
                indicator.image.AbortAnimation(SpinAnimation);
                // Rotation is reset so a stopped image is shown upright instead of at whatever
                // angle the spin was cut off.
                indicator.image.Rotation = 0;
            }
        }

        void UpdateImage()
        {
            var source = IsRunning ? ImageLoading : ImageStopped;
            image.Source = string.IsNullOrEmpty(source) ? null : (ImageSource)source;
        }
    }
}
