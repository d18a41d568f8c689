/*
 * Defines a popup control that inherits from ContentBox and exposes three bindable properties: a
 * result type, a text string and an asynchronous command. Each property reads and writes the
 * Xamarin.Forms bindable property store, so bindings and styles can set it. The constructor loads
 * the compiled XAML layout.
 */
using System.Windows.Input;
using ObriMex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Popup box for results
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultBox : ContentBox
    {
        #region Bindable Properties

        /// <summary>
        /// Starts at Processing until a binding or caller sets another value, and TwoWay lets
        /// changes flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(nameof(Result), typeof(ResultType), typeof(ResultBox), ResultType.Processing, BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets result type
        /// </summary>
        public ResultType Result
        {
            // GetValue returns object, so the stored value is cast back to the enum type declared
            // at registration.
            get { return (ResultType)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ResultBox), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets results text
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The default is null, so Command stays null until bound or assigned.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(IAsyncCommand), typeof(ResultBox), null, BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets button command
        /// </summary>
        public IAsyncCommand Command
        {
            get { return (IAsyncCommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion

        public ResultBox()
        {
            // Builds the elements declared in the matching XAML file, so it must run before any of
            // them are used.
            InitializeComponent();
        }
    }
}
