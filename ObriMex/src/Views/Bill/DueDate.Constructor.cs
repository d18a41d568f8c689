/*
 * Builds the due-date stack layout, loading its XAML-defined controls when constructed.
 */
using ObriMex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views.Bill
{
    public partial class DueDate : StackLayout
    {
        public DueDate()
        {
            InitializeComponent();
        }
    }
}
