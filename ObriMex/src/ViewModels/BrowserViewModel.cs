/*
 * Holds the URL passed in as navigation data and supplies the text of the generic_cleaning.js file
 * from file storage as a script for the view.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class BrowserViewModel : BaseViewModel
    {
        private IFileStorage fileStorage;

        private string bannerUrl = "";

        public string BannerUrl
        {
            get
            {
                return bannerUrl;
            }
            set
            {
                SetPropertyValue(ref bannerUrl, value);
            }
        }

        public String Script
        {
            get
            { 
                // Blocks the calling thread on the file read each time the getter is read; nothing
                // is cached.
                return fileStorage.ReadAsString("generic_cleaning.js").GetAwaiter().GetResult();
            }
        }

        public BrowserViewModel(IFileStorage fileStorage)
        {
            this.fileStorage = fileStorage;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // Uses the navigation argument's string form as the URL; a null argument throws here.
            BannerUrl = navigationData.ToString();
        }
    }
}
