/*
 * Page code-behind whose constructor loads the compiled XAML layout and reports any load failure
 * to App Center instead of throwing.
 */
using System;
using Microsoft.AppCenter.Crashes;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidateCodeView : ContentPage
    {
        public ValidateCodeView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The page is still created after this, possibly without some of its XAML
                // controls.
                Crashes.TrackError(ex);
            }
        }
    }
}
