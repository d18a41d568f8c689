/*
 * Shared base for the payment popups, parameterised by the payment data type. It holds the
 * transaction passed as navigation data, which derived view models read and update across the
 * card, CVV, confirmation and delete steps. It also derives the header title, icon and stepper
 * labels from three payment-kind flags. InitPaymentAsync asks the payments service to start a
 * payment and copies the returned payment id and session token into the transaction data, where
 * later steps send them to the service and embed them in the card form.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using static System.String;

namespace ObriMex.ViewModels
{
    public class BasePaymentViewModel<T> : BasePopupViewModel where T : PaymentData
    {
        protected readonly IPaymentsService paymentsService;
        protected readonly ISettings settings;

        /// <summary>
        /// Set from navigation data in InitializeAsync. It is null when the data is missing or is a
        /// transaction of a different payment type.
        /// </summary>
        protected PaymentTransaction<T> transaction;

        private bool isRecharge;

        /// <summary>
        /// Each of the three flag setters re-runs PaymentTypeChanged, so the header fields follow
        /// the latest combination of flags.
        /// </summary>
        public bool IsRecharge
        {
            get => isRecharge;
            protected set
            {
                SetPropertyValue(ref isRecharge, value);

                PaymentTypeChanged();
            }
        }

        private bool isRechargeToOthers;

        public bool IsRechargeToOthers
        {
            get => isRechargeToOthers;
            protected set
            {
                SetPropertyValue(ref isRechargeToOthers, value);

                PaymentTypeChanged();
            }
        }

        private bool isBillPayment;

        public bool IsBillPayment
        {
            get => isBillPayment;
            protected set
            {
                SetPropertyValue(ref isBillPayment, value);

                PaymentTypeChanged();
            }
        }

        private string title;

        public string Title
        {
            get => title;
            private set => SetPropertyValue(ref title, value);
        }

        private string icon;

        public string Icon
        {
            get => icon;
            private set => SetPropertyValue(ref icon, value);
        }

        private System.Collections.Generic.IEnumerable<string> steps;

        public System.Collections.Generic.IEnumerable<string> Steps
        {
            get => steps;
            private set => SetPropertyValue(ref steps, value);
        }

        private System.Collections.Generic.IEnumerable<string> stepsLabels;

        public System.Collections.Generic.IEnumerable<string> StepsLabels
        {
            get => stepsLabels;
            private set => SetPropertyValue(ref stepsLabels, value);
        }

        private int currentStep;

        public int CurrentStep
        {
            get => currentStep;
            set => SetPropertyValue(ref currentStep, value);
        }

        /// <summary>
        /// Screens 325 units wide or narrower get a 248-wide stepper and wider ones get 296. The
        /// value is read from App on each get and raises no change notification.
        /// </summary>
        public double StepperWidth => App.ScreenWidth <= 325 ? 248 : 296;

        public BasePaymentViewModel(IPaymentsService paymentsService, ISettings settings) : base()
        {
            this.paymentsService = paymentsService;
            this.settings = settings;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            transaction = navigationData as PaymentTransaction<T>;
        }

        /// <summary>
        /// Works on the object passed in, not on the stored transaction, so the caller's instance
        /// is updated in place. Null data is a no-op. Data of another type gives null from the
        /// cast, and the Data access then throws.
        /// </summary>
        internal async Task InitPaymentAsync(object navigationData)
        {
            if (navigationData != null)
            {
                var transac = navigationData as PaymentTransaction<T>;

                var info = await paymentsService.InitPaymentAsync<T>(transac.Data);

                transac.Data.PaymentId = info.PaymentId;
                transac.Data.SessionToken = info.SessionToken;
                transac.Info = info;
            }
        }

        /// <summary>
        /// Priority is recharge to others, then card recharge, then bill payment. With both
        /// recharge flags set, the recharge-to-others header wins; with no flag set, every header
        /// field is cleared. Settings may be null, as the delete-card view model passes none, and
        /// the null-conditional reads then leave Steps and StepsLabels null.
        /// </summary>
        private void PaymentTypeChanged()
        {
            if (isRechargeToOthers)
            {
                Title = "RECARGAR OTRO CYBENO";
                Icon = "icRecarga_terceros.png";
                Steps = settings?.RechargeToOther?.Steps;
                StepsLabels = settings?.RechargeToOther?.StepsLabels;
            }
            else if (isRecharge)
            {
                Title = "RECARGAR CON TARJETA";
                Icon = "icRecarga_tarjeta.png";
                Steps = settings?.Recharge?.Steps;
                StepsLabels = settings?.Recharge?.StepsLabels;
            }
            else if (isBillPayment)
            {
                Title = "TU FACTURA";
                Icon = "icFacturasAzul.png";
                Steps = settings?.BillPayment?.Steps;
                StepsLabels = settings?.BillPayment?.StepsLabels;
            }
            else
            {
                Title = null;
                Icon = null;
                Steps = null;
                StepsLabels = null;
            }
        }
    }
}
