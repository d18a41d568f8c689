/*
 * Returns the same three banners after a one-second delay, whatever phone number is passed. The
 * first banner is a deep link, and the other two open web pages in a web view. Order runs from 0
 * to 2 and matches list position.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class FakeBannersService : IBannersService
    {
        public async Task<Banners> GetBannersAsync(string mobilePhone)
        {
            await Task.Delay(1000);

            return new Banners(new Banner[]
            {
                new Banner()
                {
                    // In the verbatim Link string, a doubled quote yields one quote character. The
                    // resulting text names a view model, a parameter type and a Param value. Param
                    // is itself a single-quoted string holding a nested JSON object, so a reader
                    // must parse it in two steps.
                    ImageUrl = "http://203.0.113.10/Portals/0/Images/Banners/_Banner-app-paquete-duo-1324x432.jpg",
                    Link     = @"
                    {
                        ""ViewModel"": ""ObriMex.ViewModels.BuyPackageViewModel"",
                        ""Param"": '{ ""Name"": ""DUO"" }',
                        ""ParamType"": ""ObriMex.ViewModels.PackageViewModel""
                    }",
                    Type  = LinkeableItemType.DeepLink,
                    Order = 0,
                },
                new Banner()
                {
                    ImageUrl = "http://203.0.113.10/Portals/0/Images/Banners/_Banner-app-whatsapp-gratis-1324x432.jpg",
                    Link     = "http://www.carrier.example/servicios/otros/novedades/whatsapp-gratis",
                    Type     = LinkeableItemType.WebView,
                    Order    = 1
                },
                new Banner()
                {
                    ImageUrl = "http://203.0.113.10/Portals/0/Images/Banners/_Banner-app-roaming-1324x432.jpg",
                    Link     = "http://www.carrier.example/servicios/roaming/roaming-de-datos",
                    Type     = LinkeableItemType.WebView,
                    Order    = 2
                },
            });
        }
    }
}
