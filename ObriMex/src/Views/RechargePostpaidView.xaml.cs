/*
 * Xamarin.Forms page whose content comes from its XAML markup, with no added behavior.
 */
namespace ObriMex.Views {
    using global::Xamarin.Forms;
    
    
    public partial class RechargePostpaidView : global::Xamarin.Forms.ContentPage {
        
        public RechargePostpaidView() {
            // Loads the XAML layout; named elements stay null until this call runs.
            this.InitializeComponent();
        }
    }
}
