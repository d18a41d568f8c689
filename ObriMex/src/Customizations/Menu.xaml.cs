namespace ObriMex.Customizations {
    // Compiled: the runtime XAML reader cannot set RoundedBox.CornerRadius (it hides BoxView's).
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Menu : global::Xamarin.Forms.StackLayout {
        
        public Menu() {
            // The bar shows only while one of its two tab grids is hidden.
            this.InitializeComponent();
        }
    }
}
