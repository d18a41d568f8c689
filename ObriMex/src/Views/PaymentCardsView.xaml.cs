/*
 * Defines a Xamarin.Forms page whose layout comes from compiled XAML, and whose binding-context
 * override only calls the base handler.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentCardsView : ContentPage
    {
		public PaymentCardsView()
        {
            // Builds the XAML-defined controls, so it must run before any of them are used.
            InitializeComponent();
        }

		#region BindingContext Events

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
		}

		#endregion
    }
}
