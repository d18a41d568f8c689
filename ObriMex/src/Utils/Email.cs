/*
 * Checks whether an entire string has the shape of an address: permitted local-part characters,
 * then @, then dot-separated labels of 1 to 63 characters.
 */
using System.Text.RegularExpressions;

namespace ObriMex.Utils
{
    public static class Email
    {
        private const string emailRegex = @"[a-zA-Z0-9.!#$%&'*+\/=?^_`{|}~-]+@[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?(?:\.[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?)*";

        /// <summary>
        /// Null returns false. A domain without a dot passes, so a@b is valid, while a@-b fails.
        /// </summary>
        public static bool IsValid(string email)
        {
            return email != null && Regex.IsMatch(email, $"^{emailRegex}$", RegexOptions.IgnoreCase);
        }
    }
}
