/*
 * Shows the three monthly usage periods of an active Test Drive. InitializeAsync takes the
 * activation and due dates from the Result<TestDriveStatus> passed in at navigation, then fetches
 * usage data through the test drive manager. That data becomes TestDriveMonthViewModel entries
 * whose enabled, selected and ended flags come from comparing each period's start with the current
 * time. After loading, the page may open a rating popup, and SelectMonthCommand moves the
 * selection between enabled months.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveActiveViewModel : BaseViewModel
    {
        private readonly ITestDriveManager testDriveManager;
        private readonly ISettings settings;
        private readonly IAppPreferences preferences;
        private Result<TestDriveStatus> statusResult;
        /// <summary>
        /// Holds the last data set used to build Months. EqualCollection compares incoming data
        /// against it.
        /// </summary>
        private TestDriveData data;

        private ObservableCollection<TestDriveMonthViewModel> months;
        private DateTime? endDate;
        private DateTime? activationDate;

        public ObservableCollection<TestDriveMonthViewModel> Months
        {
            get => months;
            set => SetPropertyValue(ref months, value);
        }

        public DateTime? EndDate
        {
            get => endDate;
            set => SetPropertyValue(ref endDate, value);
        }

        public DateTime? ActivationDate
        {
            get => activationDate;
            set => SetPropertyValue(ref activationDate, value);
        }

        protected TestDriveMonthViewModel SelectedOption => Months?.FirstOrDefault(obj => obj.Selected);

        public TestDriveActiveViewModel(ITestDriveManager testDriveManager, ISettings settings, IAppPreferences preferences) : base()
        {
            this.testDriveManager = testDriveManager;
            this.settings = settings;
            this.preferences = preferences;
            // IsBusy is true from construction and is set again during loading. In this class it
            // is cleared only once months are built or in the error handlers.
            IsBusy = true;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            IsBusy = true;
            // A navigation value of any other type yields null and leaves both dates null.
            statusResult = navigationData as Result<TestDriveStatus>;
            EndDate = statusResult?.Data?.DueDate;
            ActivationDate = statusResult?.Data?.ActivationDate;
            await GetDataAsync();

            // CheckReviewsStatus is async void, so this call returns before its delay and popup
            // finish.
            CheckReviewsStatus();
        }

        /// <summary>
        /// SetDataAsync is passed to the manager as a callback and is also called directly with the
        /// returned result, so it can run more than once for one load. EqualCollection stops an
        /// unchanged data set from rebuilding Months.
        /// </summary>
        protected async Task GetDataAsync()
        {
            await TryExecute(async () =>
            {
                IsBusy = true;
                var result = await testDriveManager.GetDataAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetDataAsync);
                await SetDataAsync(result, null);
            }, ex =>
            {
                IsBusy = false;
                return Task.CompletedTask;
            });
        }

        protected async Task SetDataAsync(Result<TestDriveData> result, Exception exception)
        {
            await TryExecute(() =>
            {
                // Rethrowing a passed exception routes it to the error handler below, which clears
                // IsBusy.
                if (exception != null)
                {
                    throw exception;
                }
                if (result != null && result.Data != null)
                {
                    var now = DateTime.Now;
                    ExecuteOnMainThread(() =>
                    {
                        var count = result.Data.Count;

                        // The list is padded in place with zero-data items until it holds at least
                        // three, so a one-item reply gains two items. Padding happens before the
                        // comparison, so stored and incoming data are compared in padded form.
                        if (count < 3)
                        {
                            Enumerable.Range(0, 3 - count).ForEach(_ => result.Data.Add(new TestDriveDataItem { Data = 0 }));
                        }

                        if (!EqualCollection(result.Data))
                        {
                            data = result.Data;
                            Months = new ObservableCollection<TestDriveMonthViewModel>(result.Data.Select(
                                    (item, index) =>
                                    {
                                        // Each period starts on the first day of the activation
                                        // month, shifted by the item's index. Activation partway
                                        // through month M gives day 1 of M, M+1 and M+2 for
                                        // indexes 0, 1 and 2. Without an activation date, every
                                        // month is disabled and not ended.
                                        var periodStartDate = ActivationDate.HasValue
                                            ? new DateTime(ActivationDate.Value.Year, ActivationDate.Value.Month, 1).AddMonths(index)
                                            : (DateTime?)null;
                                        // Selected is true for the period matching today's year
                                        // and month, or for index 2 once now reaches EndDate.
                                        // Ended turns true after the last second of the period's
                                        // month. DataRaw is the item's Data times 1024, and null
                                        // for a null item.
                                        var testDriveMonth = new TestDriveMonthViewModel
                                        {
                                            Index = index,
                                            DataRaw = item?.Data * 1024,
                                            Enabled = periodStartDate != null ? now >= periodStartDate : false,
                                            Selected =
                                                (EndDate != null && now >= EndDate && index == 2)
                                                || (periodStartDate != null && now.Date.Year == periodStartDate.Value.Year && now.Date.Month == periodStartDate.Value.Month),
                                            Ended = periodStartDate != null ? now > periodStartDate.Value.AddMonths(1).AddSeconds(-1) : false,
                                        };

                                        return testDriveMonth;
                                    }));
                        }

                        IsBusy = false;
                    });
                }
                return Task.FromResult(true);
            }, ex =>
            {
                IsBusy = false;
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// The rating popup shows only when the app isn't marked as rated, the next review date is
        /// missing or before today (by date), and AskedForReviewOnTestDrive is false. The flag is
        /// set and saved only after the popup navigation returns, so a throw while opening it
        /// leaves the flag unset.
        /// </summary>
        private async void CheckReviewsStatus()
        {
            await TryExecute(async () =>
            {
                if (!preferences.RatedApp)
                {
                    var now = System.DateTime.Now;

                    if (
                        !authenticationManager.AuthenticatedUser.NextReviewDate.HasValue
                        || authenticationManager.AuthenticatedUser.NextReviewDate.Value.Date < now.Date
                        )
                    {
                        if (!authenticationManager.AuthenticatedUser.AskedForReviewOnTestDrive)
                        {
                            await Task.Delay((int)settings.Reviews.ShowPopupDelay);
                            await navigationService.NavigateToPopupAsync<RateViewModel>(true);
                            authenticationManager.AuthenticatedUser.AskedForReviewOnTestDrive = true;
                            await authenticationManager.SaveUserAsync();
                        }
                    }
                }
            });
        }

        public ICommand SelectMonthCommand => new Command<TestDriveMonthViewModel>(OnSelectMonth);

        /// <summary>
        /// Taps on disabled months are ignored. The first selected month, if it is a different one,
        /// is cleared before the tapped month is selected.
        /// </summary>
        private void OnSelectMonth(TestDriveMonthViewModel obj)
        {
            if (!obj.Enabled)
            {
                return;
            }
            if (SelectedOption != null && SelectedOption.Index != obj.Index)
            {
                SelectedOption.Selected = false;
            }
            obj.Selected = true;
        }

        /// <summary>
        /// Returns false when either list is null or the counts differ, so the first load always
        /// builds Months. Otherwise items are compared pairwise, in order, with Equals.
        /// </summary>
        private bool EqualCollection(TestDriveData collection)
        {
            if (data != null && collection != null && data.Count() == collection.Count())
            {
                for (int i = 0; i < data.Count(); i++)
                {
                    if (!data[i].Equals(collection[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
