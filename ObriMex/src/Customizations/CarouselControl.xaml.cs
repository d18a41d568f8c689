/*
 * Hosts a banner carousel bound to a BannersViewModel and forwards image taps and swipes to that
 * view model's commands. After reporting a swipe, the scroll handler unhooks itself and is
 * reattached one second later, so scroll events during that second report nothing.
 */
using System;
using System.Threading.Tasks;
using ObriMex.ViewModels;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public partial class CarouselControl : ContentBox
    {
        public CarouselControl(BannersViewModel viewModel)
        {
            // Set before InitializeComponent so the controls created there inherit the view model
            // as their binding context.
            BindingContext = viewModel;
            InitializeComponent();
            carousel.Scrolled += OnCarouselScrolled;
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            var sentImage = (Image) sender;
            // Each image's ClassId carries its order as text, and int.Parse throws if that text is
            // not an integer.
            var order = int.Parse(sentImage.ClassId);
            ((BannersViewModel) BindingContext).TapImageCommand.Execute(order);
        }

        void OnCarouselScrolled(object sender, CarouselView.FormsPlugin.Abstractions.ScrolledEventArgs e)
        {
            // Only a positive NewValue counts as a swipe, so zero or negative values do nothing.
            if (e.NewValue > 0)
            {
                if (carousel != null)
                {
                    carousel.Scrolled -= OnCarouselScrolled;
                    ((BannersViewModel) BindingContext).SwipeCommand.Execute(carousel.Position);
                }

                Task.Run(async () =>
                {
                    try
                    {
                        await Task.Delay(1000);
                        if (carousel != null)
                        {
                            carousel.Scrolled += OnCarouselScrolled;
                        }
                    }
                    catch
                    {}
                });
            }
        }
    }
}
