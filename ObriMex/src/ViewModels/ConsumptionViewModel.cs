/*
 * For users on the Regular plan, loads the remaining data, minutes and SMS for the authenticated
 * phone number and exposes both raw values and display strings. InitializeAsync, started from the
 * constructor, only decides visibility and sets ExecuteTap; the load itself runs when
 * RefreshConsumptionCommand runs GetConsumptionAsync. The manager returns a result and also gets
 * SetConsumptionAsync as a callback, and both paths assign the private Consumption property. Its
 * setter ignores empty results and fans the values out to the raw properties, and each raw setter
 * in turn writes its formatted string. Failures go to ManageNotResultFromService, which greys
 * everything out if nothing was ever loaded, and otherwise keeps the last values and flags an
 * error.
 */
using System;
using System.Windows.Input;
using System.Globalization;
using System.Threading.Tasks;
using ObriMex.Customizations;
using ObriMex.Managers;
using ObriMex.Models;
using Consumption = ObriMex.Models.Consumption;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ConsumptionViewModel : BasePartialViewModel
    {
        private bool showConsumption;
        private IConsumptionManager consumptionManager;

        /// <summary>
        /// Thickness arguments are left, top, right, bottom; the negative values draw neighbouring
        /// content closer.
        /// </summary>
        private Xamarin.Forms.Thickness androidMargin = new Xamarin.Forms.Thickness(0, -16, 0, -8);
        private Xamarin.Forms.Thickness iOSMargin = new Xamarin.Forms.Thickness(0, 0,0,-4);

        /// <summary>
        /// Stays null until a result with non-null Data is assigned, and ManageNotResultFromService
        /// uses that to tell a first-load failure from a later one.
        /// </summary>
        private Result<Consumption> consumption;

        private double remainingMinRaw;
        private string remainingMin;

        private double remainingSmsRaw;
        private string remainingSms;

        private string updatedDate;

        private Xamarin.Forms.Thickness dataMargin;
        private Xamarin.Forms.Thickness minMargin;
        private Xamarin.Forms.Thickness smsMargin;

        /// <summary>
        /// Same steps as the base property: store into the shared protected field, then write the
        /// byte-formatted text to RemainingData.
        /// </summary>
        public override double RemainingDataRaw
        {
            get
            {
                return remainingDataRaw;
            }
            set
            {
                SetPropertyValue(ref remainingDataRaw, value);
                var remainingDataAux = new BytesToReadableConverter().Convert(value,
                                                                              null,
                                                                              null,
                                                                              CultureInfo.InvariantCulture) as string;
                RemainingData = remainingDataAux;
            }
        }

        public double RemainingMinRaw
        {
            get
            {
                return remainingMinRaw;
            }
            set
            {
                SetPropertyValue(ref remainingMinRaw, value);
                // Minutes are formatted with NumberToStringConverter and the invariant culture;
                // SMS below uses the same converter.
                var remainingMinAux = new NumberToStringConverter().Convert(value,
                                                                            null,
                                                                            null,
                                                                            CultureInfo.InvariantCulture) as string;
                RemainingMin = remainingMinAux;
            }
        }

        public string UpdatedDate
        {
            get
            {
                return updatedDate;
            }
            set
            {
                SetPropertyValue(ref updatedDate, value);
            }
        }

        public string RemainingMin
        {
            get
            {
                return remainingMin;
            }
            set
            {
                SetPropertyValue(ref remainingMin, value);
            }
        }

        public double RemainingSmsRaw
        {
            get
            {
                return remainingSmsRaw;
            }
            set
            {
                SetPropertyValue(ref remainingSmsRaw, value);
                var remainingSmsAux = new NumberToStringConverter().Convert(value,
                                                                            null,
                                                                            null,
                                                                            CultureInfo.InvariantCulture) as string;
                RemainingSms = remainingSmsAux;
            }
        }

        public string RemainingSms
        {
            get
            {
                return remainingSms;
            }
            set
            {
                SetPropertyValue(ref remainingSms, value);
            }
        }

        public String GetUpdatedLabel(DateTime date)
        {
            // Gives two-digit day and month and a four-digit year; with no format provider the "/"
            // is the current culture's date separator.
            return $"Actualizado el {String.Format("{0:dd/MM/yyyy}", date)}";
        }

        /// <summary>
        /// Private and without change notification: the setter writes the field directly and skips
        /// null results or results without Data, so the last good values stay on screen.
        /// </summary>
        private Result<Consumption> Consumption
        {
            get
            {
                return consumption;
            }
            set
            {
                if (value != null && value.Data != null)
                {
                    consumption = value;
                    RemainingDataRaw = value.Data.Data;
                    RemainingMinRaw = value.Data.Min;
                    RemainingSmsRaw = value.Data.Sms;
                    // Reads through the getter after the field was assigned, so the label uses the
                    // new result's LastUpdate.
                    UpdatedDate = GetUpdatedLabel(Consumption.Data.LastUpdate);
                }
            }

        }

        public bool ShowConsumption
        {
            get
            {
                return showConsumption;
            }
            set
            {
                SetPropertyValue(ref showConsumption, value);
            }
        }

        public Thickness DataMargin
        {
            get
            {
                return dataMargin;
            }
            set
            {
                SetPropertyValue(ref dataMargin, value);
            }
        }

        public Thickness MinMargin
        {
            get
            {
                return minMargin;
            }
            set
            {
                SetPropertyValue(ref minMargin, value);
            }
        }

        public Thickness SmsMargin
        {
            get
            {
                return smsMargin;
            }
            set
            {
                SetPropertyValue(ref smsMargin, value);
            }
        }

        public IAsyncCommand RefreshConsumptionCommand
        {
            get
            {
                // Each read of the property builds a new AsyncCommand wrapping
                // GetConsumptionAsync.
                return new AsyncCommand(GetConsumptionAsync);
            }
        }

        public ConsumptionViewModel(IConsumptionManager consumptionManager)
        {
            this.consumptionManager = consumptionManager;

            Task.Run(() => InitializeAsync(null));
        }

        /// <summary>
        /// The parameter is not used; the method only resets the view state and decides visibility.
        /// </summary>
        public override Task InitializeAsync(object parameter)
        {
            //Check if the user is prepaid showing the consumption data according its info
            ShowData = false;
            DataUnavailable = false;
            IsBusy = true;

            // Only Regular-plan users see consumption, which is the opposite of the condition
            // BalanceViewModel uses to show its balance.
            ShowConsumption = authenticationManager.AuthenticatedUser.PlanType == PlanType.Regular;

            if (!ShowConsumption)
            {
                return Task.FromResult(false);
            }
            // When the section is hidden, ExecuteTap keeps its previous value and IsBusy stays
            // true.
            ExecuteTap = true;

            return Task.FromResult(true);
        }

        private Task GetConsumptionAsync()
        {
            return TryExecute(async () =>
            {
                // Every flag is cleared before the request so that the error or greyed-out state
                // of an earlier attempt does not stay on screen.
                ShowError = false;
                ShowData = false;
                ValueError = false;
                DataUnavailable = false;
                var result = await consumptionManager.GetConsumptionAsync(authenticationManager.AuthenticatedUser.MobilePhone,
                                                                          SetConsumptionAsync);

                // A result whose Data is null changes nothing here; such a result reaches
                // ManageNotResultFromService only through the callback.
                if (result.Data != null)
                {
                    IsBusy = false;
                    Consumption = result;
                    ShowData = true;
                }
            },
            ex =>
            {
                //handle exceptions while loading
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        //Set the data in the UI thread
        private Task SetConsumptionAsync(Result<Consumption> result, Exception exception)
        {
            // The lambda is synchronous and returns a completed task, so no await is needed in it.
            return TryExecute(() =>
            {
                //This task will catch any exception coming from the tap events, so we need to rethrow it to make the load fail
                if (exception != null)
                {
                    // Rethrown so that this TryExecute's error handler runs
                    // ManageNotResultFromService.
                    throw exception;
                }
                //Setting the data in the interface
                if (result != null && result.Data != null)
                {
                    // ShowData is set before Consumption, so the view becomes visible as the
                    // values are filled in.
                    ShowData = true;

                    Consumption = result;
                    // A successful callback stops the status indicator without an error.
                    StopStatusIndicator = true;

                }
                else if (result != null && result.Data == null) //handling the not data in the server scenario
                {
                    // A response without data is handled in the same way as a failure.
                    ManageNotResultFromService();
                }

                // Reached for every result, including a null result with no exception, which only
                // clears the busy state.
                IsBusy = false;
                return Task.FromResult(true);
            },
            ex =>
            {
                //handle exceptions while loading
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        ///method that contains the required steps to handling cases with problems in the server data
        private void ManageNotResultFromService()
        {
            //if the exception happen before receiving a single data, then show the data in grey and a message
            if (Consumption == null)
            {
                // Nothing has been loaded yet: the plain error indicator is shown and
                // DataUnavailable greys out the empty values.
                CustomMessageInstedOfErrorStatusIndicator = false;
                StopStatusIndicatorWithError = true;
                DataUnavailable = true;
            }
            else //if the exception happens after receiving a single data do not clear the info and show the stopAnimation
            {
                // Values from an earlier load stay visible; ShowError and the custom message flag
                // are set so the view can mark the values as possibly stale.
                ShowError = true;
                CustomMessageInstedOfErrorStatusIndicator = true;
                StopStatusIndicatorWithError = true;
            }
        }
    }
}
