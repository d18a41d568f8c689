namespace ObriMex.Customizations {
    public partial class Menu : global::Xamarin.Forms.StackLayout {
        
        public Menu() {
            // The bar shows only while one of its two tab grids is hidden.
            this.InitializeComponent();
        }
    }
}
