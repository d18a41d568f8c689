/*
 * Acts on a linkable item according to its Type. A WebView item navigates to the in-app browser,
 * and a DeepLink navigates to the view model type it names, with an optional JSON parameter. A
 * Browser item opens the link in the system browser.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ObriMex.Utils
{
    /// <summary>
    /// Opens what a banner or a notification links to: a page in the in-app browser, a screen of
    /// the app with its parameter, or the device's browser.
    /// </summary>
    public static class LinkeableItemsHelper
    {
        public static async Task HandleLink(INavigationService navigationService, LinkeableItem item)
        {
            // Without a Link nothing happens, even for a deep link, whose target is read from
            // DeepLink.
            if (item == null || string.IsNullOrWhiteSpace(item.Link))
                return;

            switch (item.Type)
            {
                case LinkeableItemType.WebView:
                    await navigationService.NavigateToAsync<BrowserViewModel>(item.Link);
                    break;
                case LinkeableItemType.DeepLink:
                    var deepLink = item.DeepLink;
                    // Type.GetType returns null for a name it cannot resolve, and the
                    // not-supported popup is shown instead.
                    var viewModelType = Type.GetType(deepLink.Type);
                    if (viewModelType == null)
                    {
                        await navigationService.NavigateToPopupAsync<FeatureNotSupportedPopupViewModel>(true);
                        break;
                    }
                    // Without ParamType the raw Param string is passed on unchanged; with it,
                    // Param is parsed as JSON into that type.
                    var parameter = string.IsNullOrEmpty(deepLink.ParamType)
                        ? deepLink.Param
                        : JsonConvert.DeserializeObject(deepLink.Param, Type.GetType(deepLink.ParamType));
                    await navigationService.NavigateToAsync(viewModelType, parameter);
                    break;
                case LinkeableItemType.Browser:
                    // new Uri throws on a link that is not an absolute URI.
                    Device.OpenUri(new Uri(item.Link));
                    break;
            }
        }
    }
}
