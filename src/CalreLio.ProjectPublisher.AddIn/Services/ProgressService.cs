/*
 * Writes publish progress to a text box and progress bar passed to Init, which must run before
 * SetProgress is called. SetProgress can be called from any thread: a call from another thread is
 * posted to the text box's UI thread and the method returns at once.
 */
using System;
using System.Windows.Forms;
using CalreLio.ProjectPublisher.BL.Services;

namespace CalreLio.ProjectPublisher.AddIn.Services
{
    public class ProgressService : IProgressService
    {
        private ProgressBar _progressBar;
        private TextBox _messages;

        public void Init(ProgressBar progressBar, TextBox messages)
        {
            _progressBar = progressBar;
            _messages = messages;
        }

        public void SetProgress(string message, int? progress = null)
        {
            if (_messages.InvokeRequired)
            {
                // BeginInvoke queues the call without waiting, so posted messages keep their
                // order.
                _messages.BeginInvoke(new Action(() => SetProgress(message, progress)));
                return;
            }

            _messages.AppendText(message + Environment.NewLine);

            if (progress.HasValue)
            {
                // The value is clamped because ProgressBar rejects values out of range: 150 with
                // Maximum 100 becomes 100, and -5 with Minimum 0 becomes 0.
                _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, progress.Value));
            }
        }
    }
}
