/*
 * Decides, for any user whose plan type is not Prepaid, whether a bill box is shown, and loads the
 * bill data for the authenticated phone number through billManager. The constructor starts
 * InitializeAsync on the thread pool, and that method resets the visible state before the load.
 * The manager gets SetBillDataAsync as a callback, so bill visibility can be set both from the
 * returned result and from the callback. Every path that shows or hides the bill also raises the
 * static ShowBillBadgeInParent event, so any subscriber can mirror the state as a badge. Errors
 * end in ManageNotResultFromService, which hides the bill and clears the badge.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class BillBoxViewModel : BaseViewModel
    {
        private IBillManager billManager;
        private IAppPreferences appPreferences { get; set; }

        //We will store this value to check if needed to show the end of period message
        private DateTime? CachedDueDate { get; set; }

        private bool billIsVisible;

        /// <summary>
        /// Static, so subscribers receive the event from every BillBoxViewModel instance; the bool
        /// argument is true when a bill is shown.
        /// </summary>
        public static event EventHandler<bool> ShowBillBadgeInParent;

        private bool showBillBox;
        public bool ShowBillBox
        {
            get
            {
                return showBillBox;
            }
            set
            {
                SetPropertyValue(ref showBillBox, value);
            }
        }

        public bool BillIsVisible
        {
            get
            {
                return billIsVisible;
            }
            set
            {
                SetPropertyValue(ref billIsVisible, value);
            }
        }

        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                SetPropertyValue(ref description, value);
            }
        }

        public BillBoxViewModel(IBillManager billManager, IAppPreferences appPref)
        {
            this.billManager = billManager;
            appPreferences = appPref;
            // InitializeAsync is started without being awaited, so it runs after the constructor
            // has returned.
            Task.Run(() => InitializeAsync(null));
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // The base initialisation runs first; the state below is then reset before any data
            // arrives.
            await base.InitializeAsync(navigationData);

            IsBusy = true;
            ShowBillBadge = false;
            BillIsVisible = false;

            // Prepaid users get no bill box and no request; every other plan type goes on to load
            // the bill.
            ShowBillBox = authenticationManager.AuthenticatedUser.PlanType != PlanType.Prepaid;

            if (ShowBillBox)
            {
                await CheckBillInfo();
            }
        }

        /// <summary>
        /// Loads the bill data; if it fails, the error handler passes the exception to
        /// SetBillDataAsync, which rethrows it inside its own TryExecute so that its handler hides
        /// the bill and clears the badge.
        /// </summary>
        private Task CheckBillInfo()
        {
            return TryExecute(async () =>
            {
                // SetBillDataAsync is passed as the callback that receives a result or an
                // exception.
                var result = await billManager.GetBillData_Home_Async(authenticationManager.AuthenticatedUser.MobilePhone, SetBillDataAsync);
                //with this code we want to start loading the pdf in background, but not without doing anything
                if (result != null && result.Data != null)
                {
                    // Only a due date shows the bill here; a missing due date leaves the current
                    // state for the callback to clear.
                    if (result.Data.DueDate.HasValue)
                    {
                        // Waits 200 ms before showing the bill and raising the badge event.
                        await Task.Delay(200);
                        BillIsVisible = true;
                        SetBillBadge(true);
                        IsBusy = false;
                    }
                }                                                                      
            },
            ex =>
            {
                //handle exceptions while loading
                return SetBillDataAsync(null, ex);
            });
        }

        /// <summary>
        /// Callback that applies a bill result or an exception; with a null result and no exception
        /// it only clears IsBusy.
        /// </summary>
        private Task SetBillDataAsync(Result<BillData> result, Exception exception)
        {
            return TryExecute(async () =>
            {
                //This task will catch any exception coming from the tap events, so we need to rethrow it to make the load fail
                if (exception != null)
                {
                    // Rethrown so that the error handler below runs ManageNotResultFromService
                    // instead of leaving the box in its loading state.
                    throw exception;
                }

                if (result != null && result.Data != null)
                {
                    if (result.Data.DueDate.HasValue)
                    {
                        // Only bills with a due date are handed to DownloadPdfFile, together with
                        // the authenticated phone number.
                        billManager.DownloadPdfFile(result.Data, authenticationManager.AuthenticatedUser.MobilePhone);
                        BillIsVisible = true;
                        SetBillBadge(true);
                    }
                    else
                    {
                        // Data without a due date means there is no bill to show, so the box is
                        // hidden and the badge cleared.
                        BillIsVisible = false;
                        SetBillBadge(false);
                    }
                } 
                IsBusy = false;
                await Task.FromResult(false);
            },
            ex =>
            {
                //handle exceptions while loading
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        private void SetBillBadge(bool val)
        {
            // With no subscribers the null-conditional call does nothing.
            ShowBillBadgeInParent?.Invoke(this, val);
        }

        /// method that contains the required steps to handling cases with problems in the server data
        private void ManageNotResultFromService()
        {
            // IsBusy is cleared here as well, so a failure does not leave the box in its loading
            // state.
            BillIsVisible = false;
            IsBusy = false;
            SetBillBadge(false);
        }
    }
}
