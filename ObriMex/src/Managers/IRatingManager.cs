/*
 * Sends a plan rating with written feedback for a mobile number and plan type.
 */
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IRatingManager
    {
        Task SendFeedbackAsync(string mobilePhone, string planType, int rating, string feedback);
    }
}
