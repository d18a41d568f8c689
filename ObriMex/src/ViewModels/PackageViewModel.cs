/*
 * Bindable state for one package card or detail page. Setting Name also sets Title to "Paquete "
 * plus the name. PackagesViewModel later compares packages by that Title to split off the
 * highlighted one. IsLoaded tells whether any detail beyond the name is filled, and
 * BuyPackageViewModel uses it to decide whether to fetch the package.
 */
using ObriMex.Models;
using System;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class PackageViewModel : BaseViewModel
    {
        private string name;
        private string title;
        private string subtitle;
        private bool highlighted;
        private double amount;
        private string type;
        private string data;
        private string duration;
        private string minutes;
        private int order;
        private string description;

        public string Name
        {
            get => name;
            set
            {
                SetPropertyValue(ref name, value);
                // Title follows every Name change, e.g. Name "Full" gives "Paquete Full". A Title
                // set directly is replaced on the next Name assignment.
                Title = $"Paquete {value}";
            }
        }
        
        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value);
        }

        public string Subtitle
        {
            get => subtitle;
            set => SetPropertyValue(ref subtitle, value);
        }

        public bool Highlighted
        {
            get => highlighted;
            set => SetPropertyValue(ref highlighted, value);
        }

        public double Amount
        {
            get => amount;
            set => SetPropertyValue(ref amount, value);
        }

        public string Duration
        {
            get => duration;
            set => SetPropertyValue(ref duration, value);
        }
        
        public string Type
        {
            get => type;
            set => SetPropertyValue(ref type, value);
        }
        
        public string Data
        {
            get => data;
            set => SetPropertyValue(ref data, value);
        }

        public string Minutes
        {
            get => minutes;
            set => SetPropertyValue(ref minutes, value);
        }

        public int Order
        {
            get => order;
            set => SetPropertyValue(ref order, value);
        }

        public string Description
        {
            get => description;
            set => SetPropertyValue(ref description, value);
        }

        /// <summary>
        /// Description and Order do not count, and neither do the defaults Amount 0 and Highlighted
        /// false. A package with only Name "Full" is not loaded; adding Amount 10 makes it loaded.
        /// </summary>
        public bool IsLoaded 
        { 
            get => !string.IsNullOrEmpty(Subtitle) ||
                Highlighted || Amount > 0 ||
                !string.IsNullOrEmpty(Duration) ||
                !string.IsNullOrEmpty(Type) ||
                !string.IsNullOrEmpty(Data) ||
                !string.IsNullOrEmpty(Minutes);
        }

        public PackageViewModel() : base(null, null, null, null, null)
        {
        }
    }
}
