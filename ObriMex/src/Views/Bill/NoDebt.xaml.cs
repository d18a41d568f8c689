using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views.Bill
{
    /// <summary>
    /// Shown when the line owes nothing: a message and a status indicator that shows "Actualizado"
    /// when StopIndicator turns true.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoDebt : ContentView
    {
        public static readonly BindableProperty StopIndicatorProperty = BindableProperty.Create(nameof(StopIndicator), typeof(bool), typeof(NoDebt), false, BindingMode.TwoWay);

        public bool StopIndicator { get => (bool)GetValue(StopIndicatorProperty); set => SetValue(StopIndicatorProperty, value); }

        public NoDebt()
        {
            InitializeComponent();
        }
    }
}
