/*
 * Drives the bill screen: it loads the signed-in user's bill through the bill manager, lets the
 * user enter an amount to pay, and starts either a payment or bill viewing. Loading runs from
 * GetBillAsync into billManager, which is also handed SetBillDataAsync as a callback. Both paths
 * set the same NoDebt, DataAvailable, DataUnavailable, Debt and DueDate values the view binds to,
 * and failures end in ManageNotResultFromService. The typed amount, DebtAmount, is parsed on every
 * change into InputDebt and DebtBalance, and InvalidAmount gates PayAsync. InitializeAsync resets
 * this state and fetches the bill before the commands are used.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class BillViewModel : BasePaymentViewModel<BillPaymentData>
    {
        private readonly IBillManager billManager;

        private bool noDebt;

        private Style viewBillButtonStyle;
        public Style ViewBillButtonStyle
        {
            get => viewBillButtonStyle;
            set => SetPropertyValue(ref viewBillButtonStyle, value);
        }

        public bool NoDebt
        {
            get => noDebt;
            set => SetPropertyValue(ref noDebt, value);
        }

        private bool dataAvailable;
        public bool DataAvailable
        {
            get => dataAvailable;
            set => SetPropertyValue(ref dataAvailable, value);
        }

        private bool dataUnavailable;
        public bool DataUnavailable
        {
            get => dataUnavailable;
            set => SetPropertyValue(ref dataUnavailable, value);
        }

        private bool stopStatusIndicator = false;
        public bool StopStatusIndicator
        {
            get => stopStatusIndicator;
            set => SetPropertyValue(ref stopStatusIndicator, value);
        }

        /// <summary>
        /// Amount owed as loaded from the service. Setting it rewrites DebtAmount, which resets the
        /// entered amount to the full debt. Example: Debt = 500 gives DebtAmount "500", InputDebt
        /// 500 and DebtBalance 0.
        /// </summary>
        private double debt;
        public double Debt
        {
            get => debt;
            set
            {
                SetPropertyValue(ref debt, value);
                DebtAmount = value.ToString();
            }
        }

        private string debtAmount;
        /// <summary>
        /// Text the user types. Each set recomputes InputDebt and DebtBalance from it using
        /// double.TryParse under the current culture. With Debt 500 and text "200", InputDebt is
        /// 200 and DebtBalance is 300. Text "0" is flagged invalid only while the field is not
        /// focused. Unparseable text such as "abc" flags it invalid, resets DebtBalance to the full
        /// Debt and leaves InputDebt at its previous value.
        /// </summary>
        public string DebtAmount
        {
            get => debtAmount;
            set
            {
                SetPropertyValue(ref debtAmount, value);
                InvalidAmount = false;
                DebtBalance = Debt;
                if (double.TryParse(value, out double inputDebt))
                {
                    InputDebt = inputDebt;
                    DebtBalance = Debt - InputDebt;
                    InvalidAmount = !DebtFocused && InputDebt == 0;
                }
                else
                {
                    InvalidAmount = true;
                }
            }
        }

        /// <summary>
        /// Last successfully parsed amount. It raises no change notification, and it is the amount
        /// PayAsync sends.
        /// </summary>
        public double InputDebt { get; set; }

        private double debtBalance;
        public double DebtBalance
        {
            get => debtBalance;
            set => SetPropertyValue(ref debtBalance, value);
        }

        private DateTime dueDate;
        public DateTime DueDate
        {
            get => dueDate;
            set => SetPropertyValue(ref dueDate, value);
        }

        private DateTime lastModification;
        public DateTime LastModification
        {
            get => lastModification;

            private set => SetPropertyValue(ref lastModification, value);
        }

        private bool isValidating;
        public bool IsValidating
        {
            get => isValidating;
            set => SetPropertyValue(ref isValidating, value);
        }

        private bool hasDebit;
        public bool HasDebit
        {
            get => hasDebit;
            set => SetPropertyValue(ref hasDebit, value);
        }

        private bool canPay;
        public bool CanPay
        {
            get => canPay;

            set => SetPropertyValue(ref canPay, value);
        }

        private bool invalidAmount;
        public bool InvalidAmount
        {
            get => invalidAmount;
            set => SetPropertyValue(ref invalidAmount, value);
        }

        private bool debtFocused;
        /// <summary>
        /// Any focus change clears InvalidAmount, so no error shows while editing. Only leaving the
        /// field recomputes it and CanPay, so CanPay does not change while the user types. Example:
        /// leaving the field with text "" or "0" sets InvalidAmount true and CanPay false.
        /// </summary>
        public bool DebtFocused
        {
            get => debtFocused;
            set
            {
                InvalidAmount = false;
                SetPropertyValue(ref debtFocused, value);
                if (!debtFocused)
                {
                    // InputDebt keeps the last parsed value, so the current text must also parse
                    // before that number is judged here.
                    InvalidAmount = string.IsNullOrWhiteSpace(DebtAmount) || !double.TryParse(DebtAmount, out _) || InputDebt == 0;
                    CanPay = !InvalidAmount;
                }
            }
        }

        private bool isPaymentBusy;
        public bool IsPaymentBusy
        {
            get => isPaymentBusy;
            set => SetPropertyValue(ref isPaymentBusy, value);
        }

        public IAsyncCommand RefreshBillCommand => new AsyncCommand(GetBillAsync);

        public IAsyncCommand PayCommand => new AsyncCommand(PayAsync);

        public IAsyncCommand ViewBillCommand => new AsyncCommand(ViewBillAsync);

        public BillViewModel(IBillManager billManager, IPaymentsService paymentsService, Utils.ISettings settings) : base(paymentsService, settings)
        {
            this.billManager = billManager;
            // Busy from construction, so the view shows loading until a bill result or a failure
            // clears it.
            IsBusy = true;
        }

        /// <summary>
        /// Resets every display flag before loading, so a reused instance does not show the
        /// previous bill. HasDebit is read from App.CurrentUser only after the bill request
        /// finishes.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            IsBusy = true;
            DataAvailable = false;
            DataUnavailable = false;
            NoDebt = false;
            IsValidating = false;
            IsBillPayment = true;
            CurrentStep = 0;

            await GetBillAsync();
            HasDebit = App.CurrentUser.HasDebit;
        }

        /// <summary>
        /// Fetches the bill for the authenticated user's phone. A null result or null Data returns
        /// early and leaves IsBusy and DataUnavailable as they were. A missing DueDate means no
        /// debt, and Debt and DueDate are copied only when a due date exists. A failure is passed
        /// to SetBillDataAsync as its exception.
        /// </summary>
        private Task GetBillAsync()
        {
            DataAvailable = false;
            NoDebt = false;

            return TryExecute(async () =>
                {
                    Result<BillData> result = await billManager.GetBillDataAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetBillDataAsync);
                    if (result == null || result.Data == null) return;
                    NoDebt = !result.Data.DueDate.HasValue;
                    DataAvailable = !NoDebt;
                    DataUnavailable = false;
                    if (DataAvailable)
                    {
                        Debt = result.Data.Debt;
                        DueDate = result.Data.DueDate.Value;
                    }
                    IsBusy = false;
                    LastModification = result.LastModification;
                },
                ex => SetBillDataAsync(null, ex));
        }

        /// <summary>
        /// Applies a bill result to the view. A non-null exception is rethrown so that the handler
        /// given as TryExecute's second argument calls ManageNotResultFromService. A null result
        /// also ends there. A result with null Data keeps the previous NoDebt and derives
        /// DataAvailable from it. Unlike GetBillAsync, this path also sets StopStatusIndicator.
        /// </summary>
        private Task SetBillDataAsync(Result<BillData> result, Exception exception)
        {
            return TryExecute(async () =>
            {
                if (exception != null)
                {
                    throw exception;
                }
                if (result != null)
                {
                    if (result.Data != null)
                    {
                        NoDebt = !result.Data.DueDate.HasValue;
                        if (result.Data.DueDate.HasValue)
                        {
                            Debt = result.Data.Debt;
                            DueDate = result.Data.DueDate.Value;
                        }
                    }
                    DataAvailable = !NoDebt;
                    DataUnavailable = false;
                    StopStatusIndicator = true;
                }
                else
                {
                    ManageNotResultFromService();
                }
                IsBusy = false;
                await Task.FromResult(false); ;
            },
            ex =>
            {
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Shared unavailable state: only DataUnavailable is left true, and both the busy and
        /// status indicators stop.
        /// </summary>
        private void ManageNotResultFromService()
        {
            DataAvailable = false;
            NoDebt = false;
            DataUnavailable = true;
            StopStatusIndicator = true;
            IsBusy = false;
        }

        /// <summary>
        /// Starts a payment of InputDebt. The amount is rejected only through InvalidAmount, not
        /// through CanPay. The transaction is stored in the inherited transaction field and handed
        /// to the card page. Analytics records "Pagar" and, when DebtBalance is above zero, a
        /// partial-payment event as well. Example: Debt 500 with input 200 gives a balance of 300
        /// and both events; input 600 gives -100 and only the first event.
        /// </summary>
        private Task PayAsync()
        {
            if (InvalidAmount)
            {
                return Task.FromResult(false);
            }

            return TryExecute(async () =>
                {
                    IsPaymentBusy = true;
                    var data = new BillPaymentData {
                        MobilePhone = authenticationManager.AuthenticatedUser.MobilePhone,
                        Amount = InputDebt.ToString()
                    };
                    transaction = new PaymentTransaction<BillPaymentData>
                    {
                        Data = data
                    };
                    await navigationService.NavigateToAsync<BillPaymentCardsViewModel>(transaction, false);
                    var tasks = new System.Collections.Generic.List<Task>
                    {
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Pagar")
                    };
                    if (DebtBalance > 0)
                    {
                        tasks.Add(analyticsService.TrackEventAsync(this, UIAction.Click, "PagoMontoMenor"));
                    }
                    await Task.WhenAll(tasks);
                },
                onFinally: () => Task.Run((() => { IsPaymentBusy = false; })));
        }

        /// <summary>
        /// Tracks the click, then opens either the ValidateClientViewModel popup or the bill
        /// viewer, depending on whether the account needs validation. Analytics and navigation run
        /// together through Task.WhenAll, and IsValidating is cleared in onFinally whether or not
        /// they fail.
        /// </summary>
        private Task ViewBillAsync()
        {
            IsValidating = true;
            return TryExecute(async () =>
                {
                    var tasks = new System.Collections.Generic.List<Task>
                    {
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Ver Factura")
                    };
                    if (await authenticationManager.RequiresAccountValidationAsync())
                    {
                        tasks.Add(navigationService.NavigateToPopupAsync<ValidateClientViewModel>());
                    }
                    else
                    {
                        tasks.Add(navigationService.NavigateToAsync<BillViewerViewModel>());
                    }
                    await Task.WhenAll(tasks);
                },
                onFinally: () =>
                {
                    IsValidating = false;
                    return Task.FromResult(false);
                });
        }
    }
}
