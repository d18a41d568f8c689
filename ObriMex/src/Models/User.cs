/*
 * Stored user record: line, plan and token data, test drive state, review prompt tracking, a debt
 * flag and the push token.
 */
using System;
namespace ObriMex.Models
{
    public class User : EntityBase
    {
        public string MobilePhone { get; set; }

        public PlanType PlanType { get; set; }

        public string Token { get; set; }

        public string AccountNumber { get; set; }

        public TestDriveStatus.ActivationStatus TestDriveStatus { get; set; }

        public uint ResumeCount { get; set; }

        public DateTime? LastResumeDate { get; set; }

        public DateTime? NextReviewDate { get; set; }

        public bool AskedForReviewOnTestDrive { get; set; }

        public bool HasDebit { get; set; }

        public bool TestDriveResultSeen { get; set; }

        public string PushNotificationsToken { get; set; }

        public User()
        {
            // Inside this class the property named TestDriveStatus hides the type, so the enum
            // needs its full name; new users start as Unavailable.
            TestDriveStatus = ObriMex.Models.TestDriveStatus.ActivationStatus.Unavailable;
        }
    }
}
