namespace CalreLio.ProjectPublisher.AddIn.Forms
{
    public class LoadingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loading progress control
        /// </summary>
        private readonly Controls.LoadingProgressControl _ctrlLoading;

        /// <summary>
        /// Timer to display loading control after 2 second.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer;


        /// <summary>
        /// Create an instance
        /// </summary>
        protected LoadingForm()
        {
            // Starts hidden and far off-screen; only the first timer tick places and shows it.
            _ctrlLoading = new Controls.LoadingProgressControl()
            {
                Visible = false,
                Location = new System.Drawing.Point(-1000, -1000)
            };
            Controls.Add(_ctrlLoading);

            // Two-second interval, so a load that finishes sooner never shows the control. Tick
            // does not stop the timer, so it re-centres the control every two seconds until the
            // context is disposed.
            _timer = new System.Windows.Forms.Timer()
            {
                Interval = 2000,
                Enabled = false
            }; 
            _timer.Tick += TimerTick;
        }

        /// <summary>
        /// Center the loading control
        /// </summary>
        private void TimerTick(object sender, System.EventArgs e)
        {
            // Centres the control, then lifts it 40 px. Example: form 800x600, control 200x100
            // gives (300, 210).
            _ctrlLoading.Location = new System.Drawing.Point((Size.Width - _ctrlLoading.Size.Width) / 2, (Size.Height - _ctrlLoading.Size.Height) / 2 - 40);
            _ctrlLoading.BringToFront();
            _ctrlLoading.Visible = true;
        }

        /// <summary>
        /// Indicate loading. Return a loading context.
        /// </summary>
        protected LoadingFormContext StartLoading(params System.Windows.Forms.Control[] controlsToDisable)
        {
            var ctx = new LoadingFormContext(controlsToDisable, _ctrlLoading, this);
            // Controls are disabled at once, even though the loading control only appears after
            // the delay.
            ctx.SetControlsEnableFlag(false);
            _ctrlLoading.SetLoadingContext(ctx);
            _timer.Enabled = true;
            return ctx;
        }

        public class LoadingFormContext : System.IDisposable
        {
            /// <summary>
            /// A token to cancel the form
            /// </summary>
            public System.Threading.CancellationToken Cancellation => _cts.Token;

            /// <summary>
            /// The controls we will disable
            /// </summary>
            private readonly System.Windows.Forms.Control[] _controlsToDisable;

            /// <summary>
            /// Our loading control
            /// </summary>
            private readonly Controls.LoadingProgressControl _ctrlLoading;

            /// <summary>
            /// The form whose closing cancels the loading
            /// </summary>
            private readonly LoadingForm _form;

            /// <summary>
            /// Cts to trigger cancellation
            /// </summary>
            private readonly System.Threading.CancellationTokenSource _cts = new System.Threading.CancellationTokenSource();

            /// <summary>
            /// Create an instance
            /// </summary>
            public LoadingFormContext(
                 System.Windows.Forms.Control[] controlsToDisable,
                 Controls.LoadingProgressControl ctrlLoading,
                 LoadingForm form)
            {
                _controlsToDisable = controlsToDisable;
                _ctrlLoading = ctrlLoading;
                _form = form;
                // Closing the form cancels the token while loading runs; Dispose removes this
                // handler.
                _form.FormClosing += FormClosing;
            }

            /// <summary>
            /// Cancel on form closing
            /// </summary>
            private void FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
            {
                Cancel();
            }

            /// <summary>
            /// Loading progress finished
            /// </summary>
            public void Dispose()
            {
                // Undoes StartLoading: re-enables the controls, hides the loading control and
                // unsubscribes from the form.
                SetControlsEnableFlag(true);
                _cts.Dispose();
                _ctrlLoading.Visible = false;
                _form.FormClosing -= FormClosing;
                // Stopping the timer means the next StartLoading waits the full two seconds again.
                _form._timer.Enabled = false;
            }

            /// <summary>
            /// Set enabled flag to all the controls we need to disable
            /// </summary>
            public void SetControlsEnableFlag(bool enabled)
            {
                // An empty array leaves every control untouched.
                foreach (var item in _controlsToDisable)
                {
                    item.Enabled = enabled;
                }
            }

            /// <summary>
            /// Cancel the loading
            /// </summary>
            public void Cancel()
            {
                _cts.Cancel();
            }
        }
    }
}
