/*
 * Sends an email for a line by posting a SendMailRequest through the REST client to the mail URL
 * from settings. The recipients are flattened into one semicolon-separated string. The request's
 * properties are serialized under the JSON names set by their attributes.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.Services
{
    public class MailService : IMailService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public MailService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public Task SendAsync(string mobilePhone, IEnumerable<string> to, string subject, string content)
        {
            string url = this.settings.Urls.SendMail;

            // string.Join throws when to is null, and an empty sequence gives an empty string.
            // Example: recipients a and b become "a;b".
            SendMailRequest request = new SendMailRequest()
            {
                MobilePhone = mobilePhone,
                To = string.Join(";", to),
                Subject = subject,
                Content = content,
            };
            
            return this.restClient.PostAsync<SendMailRequest>(url, request,"");
        }

        public class SendMailRequest
        {
            [Newtonsoft.Json.JsonProperty("Para")]
            public string To { get; set; }

            [Newtonsoft.Json.JsonProperty("Asunto")]
            public string Subject { get; set; }

            [Newtonsoft.Json.JsonProperty("Contenido")]
            public string Content { get; set; }

            [Newtonsoft.Json.JsonProperty("Linea")]
            public string MobilePhone { get; set; }
        }
    }
}
