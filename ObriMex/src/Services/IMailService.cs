/*
 * Declares asynchronous mail sending on behalf of a mobile phone number, with a subject and
 * content, to a sequence of recipients.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface IMailService
    {
        Task SendAsync(string mobilePhone, IEnumerable<string> to, string subject, string content);
    }
}
