/*
 * Classifies numbers by pattern: a phone is eight digits starting with 2 or 4, a mobile is nine
 * digits starting with 09, and a Cybeno number is 09 followed by 3, 4 or 5.
 */
using System.Text.RegularExpressions;

namespace ObriMex.Utils
{
    public static class PhoneNumber
    {
        private const string phoneNumberRegex = @"^[24]\d{7}$";
        private const string mobilePhoneNumberRegex = @"^09\d{7}$";
        private const string cybenoNumberRegex = @"^09[345]\d{6}$";

        /// <summary>
        /// Every Cybeno number is also a mobile: 094123456 passes both checks, while 091234567
        /// passes only IsMobile. Null returns false.
        /// </summary>
        public static bool IsCybeno(string mobilePhone)
        {
            return mobilePhone != null && Regex.IsMatch(mobilePhone, $"^{cybenoNumberRegex}$");
        }

        public static bool IsMobile(string mobilePhone)
        {
            return mobilePhone != null && Regex.IsMatch(mobilePhone, $"^{mobilePhoneNumberRegex}$");
        }

        public static bool IsPhone(string phoneNumber)
        {
            return phoneNumber != null && Regex.IsMatch(phoneNumber, $"^{phoneNumberRegex}$");
        }
    }
}
