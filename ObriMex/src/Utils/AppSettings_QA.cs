/*
 * Moves the QA build to its own host and gives it working recharge and bill-payment wrapper
 * templates, inheriting everything else from AppSettings_DEV. Overriding Host is enough to move
 * BaseUrl and every endpoint.
 */
namespace ObriMex.Utils
{
    public class AppSettings_QA : AppSettings_DEV, ISettings
    {
        public override string Host => "https://qa.vendor.example";

        /// <summary>
        /// Doubled braces escape interpolation, so the stored templates keep literal {0} and {1}
        /// for GetCompleteUrl.
        /// </summary>
        public override WebWrapper WebWrappers => new WebWrapper
        {
            ChatWrapper = new Wrapper
            {
                Url = "http://support.telco.example/WebAPI812/SimpleSamples812/ChatMobileFF%20(dev)/HtmlChatFrameSet.jsp?numero={0}&nombre=Movil&apellido=APP",
            },
            RechargeWrapper = new Wrapper
            {
                Url = $"{Host}/recarga-online?productCode={{0}}&tokenApp={{1}}",
            },
            BillWrapper = new Wrapper
            {
                Url = $"{Host}/autogestionvieja/pagofactura?productcode={{0}}&tokenApp={{1}}",
            }
        };

        public override GeopayData Geopay => new GeopayData
        {
            FingerprintUrl = string.Empty
        };
    }
}
