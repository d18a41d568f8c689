/*
 * Confirms a plan change from a popup. The plan arrives as navigation data. The confirm command
 * then calls the plan manager with the signed-in user's phone and the plan id while logging a
 * click, and the outcome picks the next popup. A constructor flag, true by default, selects
 * between two sets of success, debt and error popups, so one class serves two workflows.
 * InitializeAsync must run before confirming, since the plan id is read from the stored plan.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class BaseChangePlanPopup : BasePopupViewModel
    {
        private ISettings settings;
        private readonly IPlanManager planManager;
        /// <summary>
        /// Chooses the test-drive popups when true and the improve-plan popups when false. It is
        /// fixed at construction.
        /// </summary>
        private bool testDriveWorkflow;

        private bool acceptedConditions = false;
        public bool AcceptedConditions
        {
            get => acceptedConditions;
            set => SetPropertyValue(ref acceptedConditions, value);
        }

        /// <summary>
        /// Backing field for Plan. The confirm step reads it directly, and InitializeAsync leaves
        /// it null when the navigation data is not a PlanInfo.
        /// </summary>
        internal PlanInfo plan;
        public PlanInfo Plan
        {
            get => plan;
            set => SetPropertyValue(ref plan, value); 
        }

        public IAsyncCommand ConfirmCommand => new AsyncCommand(ChangePlanAsync);
        public IAsyncCommand ViewTermsCommand => new AsyncCommand(ViewTermsAsync);

        public override Task InitializeAsync(object navigationData)
        {
            return TryExecute(async () =>
            {
                await base.InitializeAsync(navigationData);

                // The as-cast yields null rather than throwing for any other data type, so a wrong
                // argument only surfaces when confirming reads the plan id.
                Plan = navigationData as PlanInfo;
            });
        }

        public BaseChangePlanPopup(IPlanManager planManager, ISettings settings, bool testDriveWorkflow = true)
        {
            this.planManager = planManager;
            this.settings = settings;
            this.testDriveWorkflow = testDriveWorkflow;
        }

        private Task ViewTermsAsync()
        {
            return TryExecute(() =>
            {
                // The URI is opened inside a main-thread callback queued from a worker task. The
                // settings URL must be an absolute URI or the Uri constructor throws.
                return Task.Run(() =>
                {
                    ExecuteOnMainThread(() =>
                    {
                        Device.OpenUri(new Uri(settings.ChangePlan.TermsAndConditionsUrl));
                    });
                });
            });
        }

        private Task ChangePlanAsync()
        {
            return TryExecuteBusy(async () =>
            {
                var analyticsTask = analyticsService.TrackEventAsync(this, UIAction.Click, $"Confirmar");
                var changePlanTask = planManager.ChangePlanAsync(authenticationManager.AuthenticatedUser.MobilePhone, plan.PlanId);
                // Both calls start before either is awaited, so the analytics event and the plan
                // change run concurrently. If either faults, WhenAll faults and control passes to
                // the error handler below.
                await Task.WhenAll(analyticsTask, changePlanTask);
                
                if (testDriveWorkflow)
                {
                    // The test-drive flow closes this popup before opening its success popup. The
                    // other flow instead reinitialises the current page with null data first.
                    await navigationService.PopPopupAsync();
                    await navigationService.NavigateToPopupAsync<TestDriveChangePlanOkViewModel>(animate: true);
                }
                else
                {
                    await navigationService.ReInitCurrentPage(null);
                    await navigationService.NavigateToPopupAsync<ImprovePlanChangePlanOkViewModel>(animate: true);
                }
            },
            async ex =>
            {
                await ManageExceptions(ex);
            });
        }

        /// <summary>
        /// Picks one of four popups, first by the workflow flag and then by whether the exception
        /// is the service exception type carrying the configured has-debt code. Example: with the
        /// flag false and a matching code, the improve-plan debt popup opens; with any other
        /// exception, the improve-plan error popup opens.
        /// </summary>
        private async Task ManageExceptions(Exception ex)
        {
            if(testDriveWorkflow)
            {
                if (ex is Services.CybenoServiceException mse && mse.Error.Code == settings.ErrorCodes.ChangePlanHasDebt)
                {
                    await navigationService.NavigateToPopupAsync<TestDriveChangePlanDebtViewModel>(animate: true);
                }
                else
                {
                    await navigationService.NavigateToPopupAsync<TestDriveChangePlanErrorViewModel>(animate: true);
                }
            }
            else
            {
                if (ex is Services.CybenoServiceException mse && mse.Error.Code == settings.ErrorCodes.ChangePlanHasDebt)
                {
                    await navigationService.NavigateToPopupAsync<ImprovePlanChangePlanDebtViewModel>(animate: true);
                }
                else
                {
                    await navigationService.NavigateToPopupAsync<ImprovePlanChangePlanErrorViewModel>(animate: true);
                }
            }
            
        }
    }
}
