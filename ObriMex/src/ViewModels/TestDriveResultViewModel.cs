/*
 * Loads two things together when the trial-results screen opens: the monthly data average and the
 * suggested plans. Each Set method is handed to testDriveManager as a callback and is also called
 * with the awaited result, and each Get routes its errors to its Set method. For plans, the error
 * code decides which of the three non-result states the screen shows. ResultsAvailable is computed
 * from those three flags, and each flag's setter also raises its change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    /// <summary>
    /// Results of a finished trial: the monthly average used and the suggested plans, or one of
    /// three states: plan change in progress, plan already changed, or results not available yet.
    /// </summary>
    public class TestDriveResultViewModel : BaseViewModel
    {
        private readonly ITestDriveManager testDriveManager;
        /// <summary>
        /// Supplies the error codes that map a failed suggestion request to a plan-change state.
        /// </summary>
        private readonly ISettings settings;
        /// <summary>
        /// Gives the remote settings, which are read before any plans are asked for.
        /// </summary>
        private readonly IDynamicSettingsService dynamicSettingsService;

        public TestDriveResultViewModel(ITestDriveManager testDriveManager, ISettings settings, IDynamicSettingsService dynamicSettingsService) : base()
        {
            this.testDriveManager = testDriveManager;
            this.settings = settings;
            this.dynamicSettingsService = dynamicSettingsService;
            // Both indicators start on, so the screen shows loading before InitializeAsync runs.
            IsBusy = true;
            IsBusyAvg = true;
        }

        private ObservableCollection<PlanViewModel> plans;
        /// <summary>
        /// This class only ever replaces the collection as a whole, so the setter's change
        /// notification is what redraws the list.
        /// </summary>
        public ObservableCollection<PlanViewModel> Plans
        {
            get => plans;
            set => SetPropertyValue(ref plans, value);
        }

        private bool isBusyAvg;
        public bool IsBusyAvg
        {
            get => isBusyAvg;
            set => SetPropertyValue(ref isBusyAvg, value);
        }

        /// <summary>
        /// Monthly average used during the trial, in bytes (the service reports Kb).
        /// </summary>
        private double avgData;
        public double AvgData
        {
            get => avgData;
            set => SetPropertyValue(ref avgData, value);
        }

        private DateTime? dueDate;
        public DateTime? DueDate
        {
            get => dueDate;
            set => SetPropertyValue(ref dueDate, value);
        }

        /// <summary>
        /// True only when none of the three states applies; it has no field, so each flag's setter
        /// raises its change for it.
        /// </summary>
        public bool ResultsAvailable => !PlanChangeInProgress && !PlanChangeCompleted && !ResultsUnavailable;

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

        private bool planChangeCompleted;
        public bool PlanChangeCompleted
        {
            get => planChangeCompleted;
            set
            {
                SetPropertyValue(ref planChangeCompleted, value);
                RaisePropertyChanged(nameof(ResultsAvailable));
            }
        }

        private bool resultsUnavailable;
        public bool ResultsUnavailable
        {
            get => resultsUnavailable;
            set
            {
                SetPropertyValue(ref resultsUnavailable, value);
                RaisePropertyChanged(nameof(ResultsAvailable));
            }
        }

        /// <summary>
        /// Expects the TestDriveStatus passed by TestDriveLoadingViewModel or TestDriveEndedViewModel.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // Any other kind of navigation data leaves DueDate null.
            DueDate = (navigationData as TestDriveStatus)?.DueDate;
            // The screen waits for both loads, which run at the same time.
            await Task.WhenAll(GetAverageAsync(), GetPlansAsync());
        }

        protected Task GetAverageAsync()
        {
            return TryExecute(async () =>
            {
                IsBusyAvg = true;
                // SetAverageAsync is passed as the manager's callback and is also called below
                // with the awaited result.
                var result = await testDriveManager.GetDataAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetAverageAsync);
                await SetAverageAsync(result, null);
            }, ex => SetAverageAsync(null, ex));
        }

        /// <summary>
        /// A result without data (nothing cached yet) keeps the indicator until the service answers.
        /// </summary>
        protected Task SetAverageAsync(Result<TestDriveData> result, Exception exception)
        {
            return TryExecute(() =>
            {
                if (exception != null)
                {
                    // Rethrown inside TryExecute so that the error handler below turns off the
                    // indicator.
                    throw exception;
                }
                // A null result or null Data leaves IsBusyAvg on.
                if (result?.Data != null)
                {
                    // Monthly values of 2, 4 and 6 average 4, and 4 × 1024 gives 4096; an empty
                    // list gives 0.
                    AvgData = result.Data.Count > 0 ? result.Data.Average(item => item.Data) * 1024 : 0;
                    IsBusyAvg = false;
                }
                return Task.FromResult(true);
            }, ex =>
            {
                IsBusyAvg = false;
                return Task.FromResult(false);
            });
        }

        /// <summary>
        /// Suggestions are only asked for once the remote settings publish the results.
        /// </summary>
        protected Task GetPlansAsync()
        {
            return TryExecute(async () =>
            {
                IsBusy = true;
                var dynamicSettings = await dynamicSettingsService.GetAsync();
                // Missing settings or a missing TestDrive section does not block; only an explicit
                // ResultsAvailable of false stops here, before the manager is called.
                if (dynamicSettings?.TestDrive != null && !dynamicSettings.TestDrive.ResultsAvailable)
                {
                    ResultsUnavailable = true;
                    IsBusy = false;
                    return;
                }
                // As with the average, SetPlansAsync serves both as the manager's callback and as
                // the handler of the awaited result.
                var result = await testDriveManager.GetResultAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetPlansAsync);
                await SetPlansAsync(result, null);
            }, ex => SetPlansAsync(null, ex));
        }

        protected Task SetPlansAsync(Result<PlanSuggestions> result, Exception exception)
        {
            return TryExecute(() =>
            {
                if (exception != null)
                {
                    throw exception;
                }

                var suggestions = result?.Data;
                // Without Plans nothing changes, and IsBusy stays on.
                if (suggestions?.Plans != null)
                {
                    // Every item of one answer gets the same Title and Result, and the Title
                    // depends on whether the suggestion is to keep the current plan.
                    var myPlans = new ObservableCollection<PlanViewModel>(suggestions.Plans.Select(plan => new TestDrivePlanVM(plan)
                    {
                        Title = suggestions.Result == PlanSuggestions.ResultType.Keep ? "TU PLAN IDEAL" : "TE RECOMENDAMOS",
                        Result = suggestions.Result
                    }));
                    // Parent is the very collection shown, so the template selector finds each
                    // item's position in it.
                    myPlans.ForEach(plan => plan.Parent = myPlans);

                    // A list with plans clears all three states, so it replaces any error state
                    // set earlier.
                    if (myPlans.Count > 0)
                    {
                        PlanChangeInProgress = false;
                        PlanChangeCompleted = false;
                        ResultsUnavailable = false;
                        Plans = myPlans;
                        analyticsService.TrackEventAsync(this, UIAction.Info, "Hay Sugerencias");
                    }
                    else
                    {
                        // An empty list is shown as results not available.
                        ResultsUnavailable = true;
                    }
                    IsBusy = false;
                }
                return Task.FromResult(true);
            },
            ex =>
            {
                // Each flag is true only for a service error with its configured code; any other
                // error shows the results as not available yet.
                var code = (ex as CybenoServiceException)?.Error?.Code;
                PlanChangeInProgress = code == settings.ErrorCodes.ChangePlanInProgress;
                PlanChangeCompleted = code == settings.ErrorCodes.ChangePlanCompleted;
                ResultsUnavailable = !PlanChangeInProgress && !PlanChangeCompleted;

                // Only the two plan-change states send an analytics event; the unavailable state
                // sends none.
                if (PlanChangeInProgress)
                {
                    analyticsService.TrackEventAsync(this, UIAction.Info, "Procesando plan");
                }
                else if (PlanChangeCompleted)
                {
                    analyticsService.TrackEventAsync(this, UIAction.Info, "Plan cambiado");
                }
                // The busy flag goes off on every error path, whichever state was chosen.
                IsBusy = false;
                return Task.FromResult(false);
            });
        }
    }
}
