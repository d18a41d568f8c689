/*
 * One entry in a list of suggested plans. It wraps the PlanInfo given at construction, exposes its
 * name, price and a formatted data description, and opens a detail popup from MoreInfoCommand. The
 * testDriveWorkflow flag chooses the popup: TestDrivePlanViewModel when true, which is the
 * default, and ImprovePlanViewModel otherwise. Both popups receive the same PlanInfo as navigation
 * data. Parent, Title, Result, Benefits and the two benefit descriptions are set from outside.
 */
namespace ObriMex.ViewModels
{
    using ObriMex.Models;
    using System;
    using System.Windows.Input;
    using ObriMex.Resources;
    using ObriMex.Services;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class PlanViewModel : BaseViewModel
    {
        private ObservableCollection<PlanViewModel> parent;
        private PlanInfo plan;
        private bool testDriveWorkflow;
        private string title;
        private PlanSuggestions.ResultType result;
        private ImageSource benefits;
        private FormattedString firstBenefitDescription;
        private FormattedString secondBenefitDescription;

        // HIGHLIGTH
        public FormattedString FirstBenefitDescription
        {
            get => firstBenefitDescription;
            set => SetPropertyValue(ref firstBenefitDescription, value);
        }

        public FormattedString SecondBenefitDescription
        {
            get => secondBenefitDescription;
            set => SetPropertyValue(ref secondBenefitDescription, value);
        }

        public ImageSource Benefits
        {
            get => benefits;
            set => SetPropertyValue(ref benefits, value);
        }

        public ObservableCollection<PlanViewModel> Parent
        {
            get => parent;
            set => SetPropertyValue(ref parent, value);
        }

        public PlanInfo Plan
        {
            get => plan;
            private set => SetPropertyValue(ref plan, value);
        }

        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value);
        }

        public PlanSuggestions.ResultType Result
        {
            get => result;
            set => SetPropertyValue(ref result, value);
        }

        /// <summary>
        /// Null when no plan was supplied.
        /// </summary>
        public string Name => plan?.Name;

        /// <summary>
        /// Rebuilt on every read. The spans are the title with the lower-cased subtitle, Value1
        /// padded by spaces with the extra true argument, and the lower-cased Value2. For example,
        /// "Datos ilimitados", " 20 GB " and "por mes".
        /// </summary>
        public FormattedString Description
        {
            get
            {
                FormattedString description = new FormattedString();

                description.Spans.Add(($"{plan?.DataEfficencyAttribute?.Title} {plan?.DataEfficencyAttribute?.Subtitle.NullAsEmpty().ToLower()}").ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14));
                description.Spans.Add(($" {plan?.DataEfficencyAttribute?.Value1} ").ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true));
                description.Spans.Add($"{plan?.DataEfficencyAttribute?.Value2.NullAsEmpty().ToLower()}".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14));

                return description;
            }
        }

        /// <summary>
        /// A new fixed message is built on each read. Only "Felicitaciones" passes the extra true
        /// argument.
        /// </summary>
        public FormattedString KeepPlan => new FormattedString
        {
            Spans =
            {
                "Felicitaciones".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 16, true),
                ", ¡ya tenés contratado tu plan ideal!".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 16)
            }
        };

        /// <summary>
        /// Unlike Name, this reads plan without a null check, so it needs a non-null plan.
        /// </summary>
        public string Price => plan.Price.ToString();

        public IAsyncCommand MoreInfoCommand => new AsyncCommand(MoreInfoAsync);

        public PlanViewModel(PlanInfo plan, bool testDriveWorkflow = true) : base()
        {
            this.plan = plan;
            this.testDriveWorkflow = testDriveWorkflow;
        }

        /// <summary>
        /// Both branches log the same "Ver oferta" event while the popup opens with animation. Only
        /// the popup type differs.
        /// </summary>
        private Task MoreInfoAsync()
        {
            if (testDriveWorkflow)
            {
                return TryExecute(() =>
                    Task.WhenAll(
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Ver oferta"),
                        navigationService.NavigateToPopupAsync<TestDrivePlanViewModel>(plan, true)
                    ));
            }
            else
            {
                return TryExecute(() =>
                Task.WhenAll(
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Ver oferta"),
                        navigationService.NavigateToPopupAsync<ImprovePlanViewModel>(plan, true)
                    ));
            }
        }
    }
}
