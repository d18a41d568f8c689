/*
 * Loads plan suggestions for the signed-in phone and shows them as cards, or shows one of three
 * outcome states when the service declines. InitializeAsync calls GetStatusAsync, then
 * GetDataAsync, which fetches from the improve-plan manager and passes the result to SetDataAsync.
 * A fetch failure goes to SetDataAsync as an exception, where it is rethrown and classified by the
 * error handler. Each card gets a banner image from settings and two benefit lines built by
 * FillFirstBenefit and FillSecondBenefit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class ImprovePlanMainViewModel : BaseViewModel
    {
        private readonly IImprovePlanManager improvePlanManager;
        private readonly ISettings settings ;
       

        public ImprovePlanMainViewModel(IImprovePlanManager improvePlanManager, ISettings settings) : base()
        {
            this.improvePlanManager = improvePlanManager;
            this.settings = settings;
        }

        private ObservableCollection<PlanViewModel> plans;
        public ObservableCollection<PlanViewModel> Plans
        {
            get => plans;
            set => SetPropertyValue(ref plans, value);
        }


        /// <summary>
        /// Computed with no backing field, so each of the three flag setters raises this property's
        /// change notification itself.
        /// </summary>
        public bool ResultsAvailable
        {
            get => !PlanChangeInProgress && !PlanIdeal && !NoSuggestions;
        }

        private bool planChangeInProgress;
        public bool PlanChangeInProgress
        {
            get => planChangeInProgress;
            set
            {
                SetPropertyValue(ref planChangeInProgress, value);
                RaisePropertyChanged(nameof(ResultsAvailable));
            }
        }

        private bool planIdeal;
        public bool PlanIdeal
        {
            get => planIdeal;
            set
            {
                SetPropertyValue(ref planIdeal, value);
                RaisePropertyChanged(nameof(ResultsAvailable));
            }
        }

        private bool noSuggestions;
        public bool NoSuggestions
        {
            get => noSuggestions;
            set
            {
                SetPropertyValue(ref noSuggestions, value);
                RaisePropertyChanged(nameof(ResultsAvailable));
            }
        }

        public override Task InitializeAsync(object navigationData)
        {
            return TryExecute(async () =>
             {
                 await base.InitializeAsync(navigationData);
                 await GetStatusAsync();
             });
        }
        protected async Task GetStatusAsync()
        {
            await TryExecute(async () =>
            {
              await GetDataAsync();
            });
        }

        /// <summary>
        /// Sets IsBusy before fetching. SetDataAsync clears it, either on success with a non-null
        /// result or in its error handler.
        /// </summary>
        protected async Task GetDataAsync()
        {
            await TryExecute(async () =>
            {
                IsBusy = true;
                PlanSuggestions changePlansResult = await improvePlanManager.GetPlanAsync(authenticationManager.AuthenticatedUser.MobilePhone);
                await SetDataAsync(changePlansResult, null);

            },
           ex => SetDataAsync(null, ex));
        }

        /// <summary>
        /// Builds a new collection from result.Plans and sets each card's Parent to that same
        /// collection. The banner address is BannersUrl with the plan's BenefitsAttribute.Value1
        /// appended directly, so a missing attribute leaves just the base address. Plans is
        /// replaced, and the suggestions event tracked, only when at least one card was built; an
        /// empty list keeps the previous Plans.
        /// </summary>
        protected async Task SetDataAsync(PlanSuggestions result, Exception exception)
        {
            await TryExecute(() =>
            {
                if (exception != null)
                {
                    throw exception;
                }

                    
                if (result != null)
                {
                    if (result?.Plans != null)
                    {
                        ObservableCollection<PlanViewModel> myPlans = new ObservableCollection<PlanViewModel>();
                        result.Plans.ForEach(plan =>
                        {
                            myPlans.Add(new ImprovePlanVM(plan, false)
                            {
                                Title = "TE RECOMENDAMOS",
                                Parent = myPlans,
                                Benefits = ImageSource.FromUri(new Uri($"{settings.ChangePlan.BannersUrl}{plan?.BenefitsAttribute?.Value1}")),
                                Result = result.Result,
                                FirstBenefitDescription = FillFirstBenefit(plan),
                                SecondBenefitDescription = FillSecondBenefit(plan)
                            });
                        });

                        if (myPlans.Count > 0)
                        {
                            Plans = myPlans;
                            analyticsService.TrackEventAsync(this, UIAction.Info, "Hay Sugerencias");
                        }
                    }
                    IsBusy = false;
                }
                return Task.FromResult(true);
            },
            ex =>
            {
                // Each flag is true only for a service exception whose error code equals that
                // flag's code in settings. Example: the ChangePlanInProgress code sets
                // PlanChangeInProgress and records "Procesando plan". Any other exception or code
                // leaves all three false, and the fallback below then sets NoSuggestions without
                // recording an event.
                PlanChangeInProgress = (ex is CybenoServiceException inProgressError) && (inProgressError.Error.Code == settings.ErrorCodes.ChangePlanInProgress);
                NoSuggestions = (ex is CybenoServiceException noSuggestionsError) && (noSuggestionsError.Error.Code == settings.ErrorCodes.ChangePlanNoSuggestions);
                PlanIdeal = (ex is CybenoServiceException idealPlanError) && (idealPlanError.Error.Code == settings.ErrorCodes.ChangePlanIdealPlan);



                if (PlanChangeInProgress)
                {
                    analyticsService.TrackEventAsync(this, UIAction.Info, "Procesando plan");
                }
                else if (NoSuggestions)
                {
                    analyticsService.TrackEventAsync(this, UIAction.Info, "No hay sugerencias");
                }
                else if (PlanIdeal)
                {
                    analyticsService.TrackEventAsync(this, UIAction.Info, "Plan ideal");
                }

                if (!PlanChangeInProgress && !NoSuggestions && !PlanIdeal)
                {
                    NoSuggestions = true;
                }
                IsBusy = false;
                return Task.FromResult(false);
            });
        }
        /// <summary>
        /// Returns an empty FormattedString when the data-efficiency attribute is missing or its
        /// title is blank. Otherwise it builds separate spans: a bullet with the title and
        /// lowercased subtitle, then Value1, then lowercased Value2 with a line break. Only the
        /// Value1 span is built without the trailing false argument.
        /// </summary>
        private static FormattedString FillFirstBenefit(PlanInfo plan)
        {
            var attribute = plan.DataEfficencyAttribute;
            var benefitDescription = new FormattedString();

            if (attribute != null && !string.IsNullOrWhiteSpace(attribute.Title))
            {
                benefitDescription.Spans.Add(("• " + attribute.Title + " " + attribute.Subtitle.ToLower() + " ").ToFormattedString("AppFont", "AppFontBold", 14,false));
                benefitDescription.Spans.Add((attribute.Value1 + " ").ToFormattedString("AppFont", "AppFontBold", 14));
                benefitDescription.Spans.Add((attribute.Value2.ToLower() + Environment.NewLine).ToFormattedString("AppFont", "AppFontBold", 14, false));
            }
            return benefitDescription;
        }

        /// <summary>
        /// Applies the same rule to the roaming attribute, giving one span of bullet, title and
        /// Value1, or an empty FormattedString.
        /// </summary>
        private static FormattedString FillSecondBenefit(PlanInfo plan)
        {
            var attribute = plan.RoamingAttribute;
            var benefitDescription = new FormattedString();

            if (attribute != null && !string.IsNullOrWhiteSpace(attribute.Title))
            {
                benefitDescription.Spans.Add(("• " + attribute.Title +" "+ attribute.Value1).ToFormattedString("AppFont", "AppFontBold", 14, false));
            }
            return benefitDescription;
        }
    }
}
