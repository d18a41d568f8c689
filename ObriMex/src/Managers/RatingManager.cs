/*
 * Sends a user's rating and feedback by mail. It formats the line number, plan type, rating and
 * comment as an HTML body with bold labels and line breaks. The mail is sent from the user's phone
 * number to the recipient and subject configured in the review settings.
 */
using System.Threading.Tasks;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
    public class RatingManager : IRatingManager
    {
        private readonly IMailService mailService;
        private readonly ISettings settings;

        public RatingManager(IMailService mailService, ISettings settings)
        {
            this.mailService = mailService;
            this.settings = settings;
        }

        public Task SendFeedbackAsync(string mobilePhone, string planType, int rating, string feedback)
        {
            var feedbackBody = $"<strong>Línea:</strong> {mobilePhone}<br><strong>Tipo de Línea</strong>: {planType}<br><strong>Calificación:</strong> {rating}<br><strong>Feedback:</strong> {feedback}";

            return mailService.SendAsync(mobilePhone, settings.Reviews.MailTo, settings.Reviews.Subject, feedbackBody);
        }
    }
}
