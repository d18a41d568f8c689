using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Managers
{
    /// <summary>
    /// Login goes InitLoginAsync, which sends the PIN, then LoginAsync with that code. Postpaid
    /// users may also need RequiresAccountValidationAsync and ValidateAccountAsync before they get
    /// in.
    /// </summary>
    public interface IAuthenticationManager
    {
        /// <summary>
        /// Determines if the user is authenticated or not.
        /// </summary>
        bool IsAuthenticated { get; }

        /// <summary>
        /// Gets the actual authenticated user's information.
        /// </summary>
        User AuthenticatedUser { get; }

        /// <summary>
        /// Initializes the login process by sending a message via SMS or other giving the PIN to the user.
        /// </summary>
        /// <param name="mobilePhone">User's MSISDN to send the PIN.</param>
        /// <returns>Async Task.</returns>
        Task InitLoginAsync(string mobilePhone);

        /// <summary>
        /// Logins the app by creating the session with the given mobile phone.
        /// </summary>
        /// <param name="mobilePhone">User's MSISDN logging on.</param>
        /// <param name="code">The authentication code given to the user.</param>
        /// <returns>Async Task.</returns>
        Task LoginAsync(string mobilePhone, string code);

        /// <summary>
        /// Determines if it's required to ask for a secundary document (e.g. account number) in order to allow a pospaid user to login into the app.
        /// </summary>
        /// <returns>True if required, false if not.</returns>
        Task<bool> RequiresAccountValidationAsync();

        /// <summary>
        /// Validates from backend if the given account number is valid.
        /// </summary>
        /// <param name="accountNumber">User's account number.</param>
        /// <returns>True if account number is valid, false if not.</returns>
        Task<bool> ValidateAccountAsync(string accountNumber);

        /// <summary>
        /// Logouts the user from the session.
        /// </summary>
        /// <returns>Async Task.</returns>
        Task LogoutAsync();

        /// <summary>
        /// Initializes the authentication manager, it's supossed to be once per app life cycle, it initializes the session if a Bearer Token is available, if not it let's to start a new session.
        /// </summary>
        /// <returns>Async Task.</returns>
        Task InitializeAsync();

        /// <summary>
        /// It start or update the existing Session (BearerToken) for the authenticated users.
        /// </summary>
        /// <returns>Async Task</returns>
        Task StartOrResumeSessionAsync();

        /// <summary>
        /// Persists the current AuthenticatedUser.
        /// </summary>
        Task SaveUserAsync();
    }
}
