/*
 * Page code-behind whose Handle_Completed runs the command of ContainerImgSendMessage's first
 * gesture recognizer, so that event acts like a tap on it.
 */
using ObriMex.Customizations;
using Xamarin.Forms;

namespace ObriMex.Views
{
    public partial class ChatWebView : CustomContentPage
    {
        public ChatWebView()
        {
            InitializeComponent();

        }

        void Handle_Completed(object sender, System.EventArgs e)
        {
            var tapGestureRecognizers = ContainerImgSendMessage.GestureRecognizers;
            // With no recognizers nothing runs; otherwise the first is cast to
            // TapGestureRecognizer and its Command runs with a null parameter.
            if (tapGestureRecognizers != null && tapGestureRecognizers.Count > 0)
            {
                ((TapGestureRecognizer)tapGestureRecognizers[0]).Command.Execute(null);
            }
        }
    }
}
