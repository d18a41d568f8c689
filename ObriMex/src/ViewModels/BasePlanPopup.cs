/*
 * Turns a plan passed as navigation data into the text, formatted data line and banner image that
 * a plan popup shows. Setting Plan recomputes every derived property in one pass, so callers only
 * need to assign Plan. InitializeAsync first clears the banner, then assigns Plan, then waits half
 * a second; IsBusy is cleared only in the finally callback. The Plan setter reads
 * settings.ChangePlan.BannersUrl, so the instance must be built with the constructor that takes
 * ISettings.
 */
namespace ObriMex.ViewModels
{
    using ObriMex.Resources;
    using System.Windows.Input;
    using ObriMex.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Resources;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class BasePlanPopup : BasePopupViewModel
    {
        private readonly ISettings settings;
        private Models.PlanInfo plan;
        private string dataIncluded;
        private FormattedString dataEfficency;
        private string minutesEfficency;
        private string minutesEfficencyDetails;
        private string roamingEfficency;
        private ImageSource benefits;
        private IAsyncCommand changePlanCommand;

        public BasePlanPopup()
        {
        }

        public Models.PlanInfo Plan
        {
            get => plan;
            set
            {
                // The field is stored first so that every derived property below reads the new
                // plan, not the previous one.
                SetPropertyValue(ref plan, value);
                // With a null plan or attribute both pieces are empty, so this yields a single
                // space; with Title "Datos" and Value1 "10 GB" it yields "Datos 10 GB".
                DataIncluded = $"{plan?.DataIncludedAttribute?.Title} {plan?.DataIncludedAttribute?.Value1}";

                FormattedString dataEfficencyText;
                // Without this guard the view would get an empty FormattedString; it gets null
                // instead when there is nothing to show.
                if (plan != null && plan.DataEfficencyAttribute != null)
                {
                    dataEfficencyText = new FormattedString();
                    // The four spans are the title, the lower-cased subtitle, Value1 and the
                    // lower-cased Value2. Only the Value1 span passes the extra true argument.
                    dataEfficencyText.Spans.Add($"{plan?.DataEfficencyAttribute?.Title} ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14));
                    dataEfficencyText.Spans.Add($"{plan?.DataEfficencyAttribute?.Subtitle.NullAsEmpty().ToLower()} ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14));
                    dataEfficencyText.Spans.Add(plan?.DataEfficencyAttribute?.Value1.ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true));
                    dataEfficencyText.Spans.Add($" {plan?.DataEfficencyAttribute?.Value2.NullAsEmpty().ToLower()}".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14));
                }
                else
                {
                    dataEfficencyText = null;
                }

                DataEfficency = dataEfficencyText;

                // For example, Title "Minutos" and Subtitle "Libres" give "Minutos libres".
                MinutesEfficency = $"{plan?.MinutesAttribute?.Title} {plan?.MinutesAttribute?.Subtitle.NullAsEmpty().ToLower()}";
                MinutesEfficencyDetails = $"{plan?.MinutesAttribute?.Value2.NullAsEmpty().ToLower()}";
                RoamingEfficency = $"{plan?.RoamingAttribute?.Title} {plan?.RoamingAttribute?.Value1}";
                // The banner address is BannersUrl followed directly by the benefits value.
                // Uri(string) throws if the joined text is not an absolute URI. With no plan the
                // address is BannersUrl alone.
                Benefits = ImageSource.FromUri(new Uri($"{settings.ChangePlan.BannersUrl}{plan?.BenefitsAttribute?.Value1}"));
            }
        }

        public string DataIncluded
        {
            get => dataIncluded;
            set => SetPropertyValue(ref dataIncluded, value);
        }

        public FormattedString DataEfficency
        {
            get => dataEfficency;
            set => SetPropertyValue(ref dataEfficency, value);
        }

        public string MinutesEfficency
        {
            get => minutesEfficency;
            set => SetPropertyValue(ref minutesEfficency, value);
        }

        public string MinutesEfficencyDetails
        {
            get => minutesEfficencyDetails;
            set => SetPropertyValue(ref minutesEfficencyDetails, value);
        }

        public string RoamingEfficency
        {
            get => roamingEfficency;
            set => SetPropertyValue(ref roamingEfficency, value);
        }

        public ImageSource Benefits
        {
            get => benefits;
            set => SetPropertyValue(ref benefits, value);
        }

        /// <summary>
        /// Screens wider than 375 get 36; screens of 375 or narrower get 48. The value is read from
        /// App.ScreenWidth on each access and raises no change notification.
        /// </summary>
        public double AttributesHeight => App.ScreenWidth > 375 ? 36 : 48;

        /// <summary>
        /// The setter raises no property change, so a view sees a new command only when it next
        /// reads the property.
        /// </summary>
        public IAsyncCommand ChangePlanCommand
        {
            get => changePlanCommand;
            set => changePlanCommand = value;
        }

        public BasePlanPopup(ISettings settings)
        {
            this.settings = settings;
            IsBusy = true; //Litle trick to force a second refresh and avoid blank first view on android.
        }

        /// <summary>
        /// The work runs inside TryExecute. The onFinally step resets IsBusy through Task.Run, so
        /// it runs whether the body succeeds or throws.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
                    => TryExecute(async () =>
                    {
                        IsBusy = true;
                        await base.InitializeAsync(navigationData);

                        // First reset benefits Image
                        Benefits = null;

                        // The `as` cast gives null for data that is not a PlanInfo. The setter
                        // then produces blank strings and a null DataEfficency.
                        Plan = navigationData as Models.PlanInfo;

                        // Keeps IsBusy true for at least 500 ms after the plan has been applied.
                        await Task.Delay(500);
                    }, onFinally: () => Task.Run(() => IsBusy = false));
    }
}
