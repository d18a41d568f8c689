/*
 * Drives a refresh-status control. Setting Run to true starts the spinner, shows RunningMessage in
 * RealTimeMessage and awaits the bound Command. Setting Stop or StopWithErrorMessage to true ends
 * the run with a completion or error text. Tap and TapCommand start the same run path as Run. The
 * private Running flag is shared by every start and stop path: starts are ignored while it is set,
 * and stops do nothing unless it is set.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    public partial class StatusIndicator : StackLayout
    {
        /// <summary>
        /// Set at the start of a run and cleared only inside SetStopFlags on the main thread; it
        /// blocks overlapping runs and turns stops without a run into no-ops.
        /// </summary>
        bool Running { get; set; } = false;

        #region New Properties

        #region RunningMessage

        public static readonly BindableProperty RunningMessageProperty = BindableProperty.Create(nameof(RunningMessage), typeof(string), typeof(StatusIndicator), "Actualizando...", BindingMode.TwoWay);

        public string RunningMessage
        {
            get => ((string)GetValue(StatusIndicator.RunningMessageProperty));
            set { SetValue(StatusIndicator.RunningMessageProperty, value); }
        }

        #endregion RunningMessage

        #region UpdatedMessage

        public static readonly BindableProperty UpdatedMessageProperty = BindableProperty.Create(nameof(UpdatedMessage), typeof(string), typeof(StatusIndicator), "Actualizado", BindingMode.TwoWay);

        public string UpdatedMessage
        {
            get => ((string)GetValue(StatusIndicator.UpdatedMessageProperty));
            set { SetValue(StatusIndicator.UpdatedMessageProperty, value); }
        }

        #endregion UpdatedMessage

        #region ErrorMessage

        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(StatusIndicator), "Intentar de nuevo", BindingMode.TwoWay);

        public string ErrorMessage
        {
            get => ((string)GetValue(StatusIndicator.ErrorMessageProperty));
            set { SetValue(StatusIndicator.ErrorMessageProperty, value); }
        }

        #endregion ErrorMessage

        #region StopWithErrorMessage

        /// <summary>
        /// Property-changed callbacks fire only when the value changes, so this trigger must return
        /// to false before it can act again; RunStatusIndicator resets it at each start.
        /// </summary>
        public static readonly BindableProperty StopWithErrorMessageProperty = BindableProperty.Create(nameof(StopWithErrorMessage), typeof(bool), typeof(StatusIndicator), false, BindingMode.TwoWay, null, OnStopWithErrorMessageChanged);

        public bool StopWithErrorMessage
        {
            get => (bool)(GetValue(StopWithErrorMessageProperty));
            set { SetValue(StopWithErrorMessageProperty, value); }
        }

        static void OnStopWithErrorMessageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                var statusIndicator = (StatusIndicator)bindable;
                statusIndicator.StopStatusIndicatorWithError();
            }
        }

        #endregion StopWithErrorMessage

        #region ShowCustomMessageInstedOfError

        public static readonly BindableProperty ShowCustomMessageInstedOfErrorProperty = BindableProperty.Create(nameof(ShowCustomMessageInstedOfError), typeof(bool), typeof(StatusIndicator), false, BindingMode.TwoWay);

        public bool ShowCustomMessageInstedOfError
        {
            get => ((bool)GetValue(StatusIndicator.ShowCustomMessageInstedOfErrorProperty));
            set { SetValue(StatusIndicator.ShowCustomMessageInstedOfErrorProperty, value); }
        }

        #endregion ShowCustomMessageInstedOfError

        #region CompletedCustomMessage

        /// <summary>
        /// Shown after a normal stop, and after an error stop when ShowCustomMessageInstedOfError
        /// is true; it defaults to empty, so the text clears unless it is set.
        /// </summary>
        public static readonly BindableProperty CompletedCustomMessageProperty = BindableProperty.Create(nameof(CompletedCustomMessage), typeof(string), typeof(StatusIndicator), string.Empty, BindingMode.TwoWay);

        public string CompletedCustomMessage
        {
            get => ((string)GetValue(StatusIndicator.CompletedCustomMessageProperty));
            set { SetValue(StatusIndicator.CompletedCustomMessageProperty, value); }
        }


        #endregion CompletedCustomMessage

        #region RealTimeMessage

        /// <summary>
        /// Holds the text for the current state: RunningMessage while running, then
        /// CompletedCustomMessage or ErrorMessage after stopping.
        /// </summary>
        public static readonly BindableProperty RealTimeMessageProperty = BindableProperty.Create(nameof(RealTimeMessage), typeof(string), typeof(StatusIndicator), string.Empty, BindingMode.TwoWay);

        public string RealTimeMessage
        {
            get => ((string)GetValue(StatusIndicator.RealTimeMessageProperty));
            set { SetValue(StatusIndicator.RealTimeMessageProperty, value); }
        }

        #endregion RealTimeMessage

        #region StatusUpdated

        /// <summary>
        /// True for roughly one second after a normal stop, then false again; error stops leave it
        /// unchanged.
        /// </summary>
        public static readonly BindableProperty StatusUpdatedProperty = BindableProperty.Create(nameof(StatusUpdated), typeof(bool), typeof(StatusIndicator), false, BindingMode.OneWay);

        public bool StatusUpdated
        {
            get => ((bool)GetValue(StatusIndicator.StatusUpdatedProperty));
            set { SetValue(StatusIndicator.StatusUpdatedProperty, value); }
        }

        #endregion StatusUpdated

        #region Run

        /// <summary>
        /// TwoWay, so the reset to false in SetStopFlags flows back to a bound source, letting the
        /// next true start a new run.
        /// </summary>
        public static readonly BindableProperty RunProperty = BindableProperty.Create(nameof(Run), typeof(bool), typeof(StatusIndicator), false, BindingMode.TwoWay, null, OnRunChanged);

        public bool Run
        {
            get => ((bool)GetValue(StatusIndicator.RunProperty));
            set { SetValue(StatusIndicator.RunProperty, value); }
        }

        static void OnRunChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                var statusIndicator = (StatusIndicator)bindable;
                // Runs the refresh on the main thread, because it sets Indicator and bound
                // properties. The Running check in RunStatusIndicator still applies to this
                // path.
                Device.BeginInvokeOnMainThread(async () => await statusIndicator.RunStatusIndicator());
            }
        }

        #endregion Run

        #region Stop

        public static readonly BindableProperty StopProperty = BindableProperty.Create(nameof(Stop), typeof(bool), typeof(StatusIndicator), false, BindingMode.TwoWay, null, OnStopChanged);

        public bool Stop
        {
            get => ((bool)GetValue(StatusIndicator.StopProperty));
            set { SetValue(StatusIndicator.StopProperty, value); }
        }

        static void OnStopChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                var statusIndicator = (StatusIndicator)bindable;
                statusIndicator.StopStatusIndicator();
            }
        }

        #endregion Stop

        #region Tap Tab

        /// <summary>
        /// Any change to true starts a run through OnTap, but nothing here resets it, so the source
        /// must go false before another true can fire.
        /// </summary>
        public static readonly BindableProperty TapProperty = BindableProperty.Create(nameof(Tap), typeof(bool), typeof(StatusIndicator), false, BindingMode.OneWay, null, OnTapChanged);

        public bool Tap
        {
            get => ((bool)GetValue(StatusIndicator.TapProperty));
            set { SetValue(StatusIndicator.TapProperty, value); }
        }

        /// <summary>
        /// async void because a property-changed callback cannot return a Task, so the setter
        /// cannot await the run.
        /// </summary>
        static async void OnTapChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                var statusIndicator = (StatusIndicator)bindable;
                await statusIndicator.OnTap();
            }
        }

        #endregion Tap Tab

        #region TapCommand

        /// <summary>
        /// Each read builds a new AsyncCommand wrapping OnTap; a tap is ignored while a run is in
        /// progress.
        /// </summary>
        public ICommand TapCommand { get => new AsyncCommand(OnTap); }

        #endregion TapCommand

        #region Command

        /// <summary>
        /// Awaited at the end of RunStatusIndicator; when null, a run only shows the running state.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(IAsyncCommand), typeof(StatusIndicator), null, BindingMode.OneWay);

        public IAsyncCommand Command
        {
            get => ((IAsyncCommand)GetValue(StatusIndicator.CommandProperty));
            set { SetValue(StatusIndicator.CommandProperty, value); }
        }

        #endregion Command

        #endregion New Properties
        public StatusIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rejects the call if already running, then marks running, starts the spinner, shows
        /// RunningMessage, clears the stop triggers and awaits Command. Command finishing does not
        /// stop the indicator; it stays running until Stop or StopWithErrorMessage turns true.
        /// </summary>
        async Task RunStatusIndicator()
        {
            if (Running)
                return;

            Running = true;
            Indicator.IsRunning = true;
            RealTimeMessage = RunningMessage;

            // Clearing these at the start means a stop trigger left true from the previous run
            // does not count, and the next true is a real change that reaches its callback.
            Stop = false;
            StopWithErrorMessage = false;

            if (this.Command != null)
                await this.Command.ExecuteAsync();
        }

        /// <summary>
        /// Does nothing when no run is active. The flag reset and the message update are both
        /// posted to the main thread, with the reset queued first.
        /// </summary>
        void StopStatusIndicator()
        {
            if (Running)
            {
                SetStopFlags();
                // With CompletedCustomMessage "Listo", StatusUpdated goes true and the text
                // becomes "Listo"; after the 1000 ms delay StatusUpdated returns false while the
                // text stays.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    StatusUpdated = true;
                    RealTimeMessage = CompletedCustomMessage;
                    await Task.Delay(1000);
                    StatusUpdated = false;
                });

            }
        }

        /// <summary>
        /// Unlike a normal stop, the message is set directly on the calling thread and
        /// StatusUpdated is not raised; the flag reset is still posted to the main thread.
        /// </summary>
        void StopStatusIndicatorWithError()
        {
            if (Running)
            {
                SetStopFlags();
                if (ShowCustomMessageInstedOfError)
                    RealTimeMessage = CompletedCustomMessage;
                else
                    RealTimeMessage = ErrorMessage;
            }


        }

        /// <summary>
        /// Running stays true until this posted action runs, so a start request arriving in between
        /// is still rejected.
        /// </summary>
        void SetStopFlags()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Running = false;
                Indicator.IsRunning = false;
                // Clearing Run lets a later true on Run reach OnRunChanged again.
                Run = false;
            });
        }

        /// <summary>
        /// Shared entry for Tap and TapCommand; it adds nothing beyond RunStatusIndicator.
        /// </summary>
        async Task OnTap()
        {
            await RunStatusIndicator();
        }

    }
}
