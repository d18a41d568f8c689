using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views.Bill
{
    /// <summary>
    /// Shown when the bill could not be fetched: a message and a status indicator that stops with
    /// "Intentar de nuevo" when StopIndicator turns true; tapping it runs RefreshCommand.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataUnavailable : ContentView
    {
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(IAsyncCommand), typeof(DataUnavailable), null);
        public static readonly BindableProperty StopIndicatorProperty = BindableProperty.Create(nameof(StopIndicator), typeof(bool), typeof(DataUnavailable), false, BindingMode.TwoWay);

        public IAsyncCommand RefreshCommand { get => (IAsyncCommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public bool StopIndicator { get => (bool)GetValue(StopIndicatorProperty); set => SetValue(StopIndicatorProperty, value); }

        public DataUnavailable()
        {
            InitializeComponent();
        }
    }
}
