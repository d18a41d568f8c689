/*
 * Runs the chat page in a web view and drives it with injected JavaScript. InitJsScript hides the
 * page's own send section and sets the chat container's style. SendMessageCommand copies Message
 * into the page's message field and clicks its send button by putting a script in ExecJsScript.
 * Both scripts begin with LoadiFrameJs, which defines the iframe and innerDoc variables that the
 * rest of each script uses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using ObriMex.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ChatWebViewModel : BaseViewModel
    {
        public ICommand SendMessageCommand => new Command(SendMessageToWebViewJs);

        private string message;

        private string execJsScript;
        public string ExecJsScript
        {
            get => execJsScript.NullAsEmpty();
            set => SetPropertyValue(ref execJsScript, value);
        }

        public string Message
        {
            get => message.NullAsEmpty();
            set => SetPropertyValue(ref message, value);
        }

        private Utils.ISettings settings { get; set; }

        public string ChatUrl
        {
            get
            {
                // The chat address is built from the phone number and an empty second argument;
                // the bill address passes the user's token in that position.
                return settings.WebWrappers.ChatWrapper.GetCompleteUrl(authenticationManager.AuthenticatedUser.MobilePhone, "");
            }
        }

        /// <summary>
        /// The chat page's frames, on the ChatWrapper's host, handed to the view so that their
        /// loads don't hide it behind the spinner.
        /// </summary>
        public List<string> IgnoredUrlsList
        {
            get
            {
                return new List<string>
                {
                    "http://support.telco.example/WebAPI812/SimpleSamples812/ChatMobileFF%20(dev)/HtmlChatPanel.jsp",
                    "http://support.telco.example/WebAPI812/SimpleSamples812/ChatMobileFF%20(dev)/HtmlChatCommand.jsp"
                };
            }
        }

        public string InitJsScript
        {
            get
            {
                StringBuilder script = new StringBuilder(LoadiFrameJs());
                script.Append("innerDoc.getElementById('seccionEnviar').hidden = true;");
                script.Append("var form = innerDoc.getElementById('chat_form');");
                script.Append("var divChatContainer = form.getElementsByTagName('div')[0];");
                script.Append("divChatContainer.setAttribute(\"style\", \"overflow-x: hidden; height: 450;\");");

                return script.ToString();
            }
        }

        public double ContainerHeight
        {
            get { return App.ScreenHeight; }
        }

        public double ChatHeight
        {
            // The chat area is the screen height less 200; on an 800-unit screen that is 600.
            get { return ContainerHeight - 200; }
        }

        public ChatWebViewModel(Utils.ISettings settings) : base()
        {
            this.settings = settings;
        }

        /// <summary>
        /// Picks the first element named 'main' and takes its document from contentDocument,
        /// falling back to contentWindow.document.
        /// </summary>
        string LoadiFrameJs()
        {
            StringBuilder script = new StringBuilder();
            script.Append("var iframe = document.getElementsByName('main')[0];");
            script.Append("var innerDoc = (iframe.contentDocument) ? iframe.contentDocument : iframe.contentWindow.document;");
            return script.ToString();
        }

        void SendMessageToWebViewJs()
        {
            // Whitespace-only messages are ignored. Backslashes are escaped first so that the
            // backslashes added for quotes and line breaks are not doubled again. Single quotes
            // are escaped because the text sits in a single-quoted JavaScript string, and CR and
            // LF become \r and \n because a raw line break would end that literal. Example: It's
            // becomes It\'s. Message is cleared once the script is set.
            if (!string.IsNullOrWhiteSpace(Message))
            {
                StringBuilder script = new StringBuilder(LoadiFrameJs());
                string escapedMessage = Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                script.Append(string.Format("innerDoc.getElementById('message').value = '{0}';", escapedMessage));
                script.Append("innerDoc.getElementById('botonEnviar').click();");
                // Emptied first: the web view runs the script when the value changes, and the same
                // message twice builds the same script.
                ExecJsScript = string.Empty;
                ExecJsScript = script.ToString();
                Message = string.Empty;
            }
        }
    }
}
