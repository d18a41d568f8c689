/*
 * Main screen state: the user's phone number, an uppercase plan label, and a bill badge flag
 * driven from elsewhere. The constructor subscribes to BillBoxViewModel's static
 * ShowBillBadgeInParent event, and the handler copies its value into ShowBillBadge on the UI
 * thread. InitializeAsync runs the base initialization and then SetPlan, which reads the
 * authenticated user.
 */
using ObriMex.Customizations;
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        private string plan;
        private string phoneNumber;
        
        public string Plan
        {
            get => plan;
            set => SetPropertyValue(ref plan, value);
        }

        public string PhoneNumber
        {
            get => phoneNumber;
            set => SetPropertyValue(ref phoneNumber, value);
        }

        public MainViewModel() : base(null, null, null, null, null)
        {
            // The static event keeps a reference to this instance for as long as it stays
            // subscribed.
            BillBoxViewModel.ShowBillBadgeInParent += BillBoxViewModel_ShowBillBadgeInParent;
        }

        private void BillBoxViewModel_ShowBillBadgeInParent(object sender, bool e)
        {
            // The event may be raised from any thread; the bound property is set on the main
            // thread.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                ShowBillBadge = e;
            });
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            SetPlan();
        }

        private void SetPlan()
        {
            // Local wrapper around PlanTypeToStringConverter. SetPlan calls it only with forLabel
            // false, so the converter parameter is null.
            string converter(PlanType planType, bool forLabel = false) => new PlanTypeToStringConverter().Convert(planType, null, (forLabel ? "forLabel" : null), null) as string;

            var plan = converter(authenticationManager.AuthenticatedUser.PlanType);
            // Non-prepaid plans get a "Plan " prefix. If the converter gives "X", the label
            // becomes "PLAN X" after ToUpper; prepaid gives just "X".
            plan = authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid ? plan : $"Plan {plan}";
            PhoneNumber = authenticationManager.AuthenticatedUser.MobilePhone;
            Plan = plan.ToUpper();
        }
    }
}
