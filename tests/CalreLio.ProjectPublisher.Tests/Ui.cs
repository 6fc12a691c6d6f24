/*
 * Gives every test body one long-lived STA thread with a Windows Forms synchronization context, so
 * forms, their controls and their await continuations all live on that thread. Run queues a body
 * on the thread, blocks the caller until the body ends, then rethrows any exception from it. While
 * a body runs, a Forms timer checks for open modal forms, clicks queued or default buttons in
 * message boxes, and hands other dialogs to queued actions. The timer only ticks while Until or a
 * modal dialog's own loop pumps messages. The queues and lists are static and shared by all tests,
 * so Run resets them before each body.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace CalreLio.ProjectPublisher.Tests
{
    /// <summary>
    /// Runs test bodies on one Windows Forms thread and answers the dialogs they open, as a user would.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Bodies queued by Run are consumed one at a time by the UI thread, so test bodies never
        /// overlap on it.
        /// </summary>
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private static readonly Queue<string> _answers = new Queue<string>();
        private static readonly Queue<Action<Form>> _dialogActions = new Queue<Action<Form>>();
        /// <summary>
        /// Holds modal forms that have already been handled, so a dialog still open on the next
        /// tick is not answered twice.
        /// </summary>
        private static readonly HashSet<Form> _answered = new HashSet<Form>();

        static Ui()
        {
            var thread = new Thread(() =>
            {
                // The context is installed before any form is created, so awaits in the add-in
                // resume on this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // Blocks until work arrives. The thread is a background thread, so it does not
                // keep the process alive when the tests end.
                foreach (var work in _work.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment for dialogs such as the file
            // dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static List<string> MessageBoxTexts { get; } = new List<string>();

        public static void Run(Action test)
        {
            Exception error = null;
            // Run must not be called from inside a test body. The body already holds the only UI
            // thread, so the queued work would never start and Wait would never return.
            using (var done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    MessageBoxTexts.Clear();
                    _answers.Clear();
                    _dialogActions.Clear();
                    // A Forms timer ticks only while this thread pumps messages. That happens in
                    // Until's DoEvents and inside a modal dialog's loop, so those are the only
                    // points where dialogs get answered.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                    {
                        timer.Tick += AnswerDialogs;
                        timer.Start();
                        try
                        {
                            test();
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                    }

                    // Every form still open is disposed so the next test starts with none. The
                    // list copy is needed because disposing a form changes OpenForms.
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Dispose();
                    }

                    // Runs whether or not the body failed, because exceptions from the body are
                    // caught above.
                    done.Set();
                });
                done.Wait();
            }

            if (error != null)
            {
                // Rethrows on the calling thread with the original stack trace, so xUnit reports
                // the real failure.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static void Until(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            // Polls on the UI thread instead of blocking it. DoEvents lets event handlers, await
            // continuations and the answering timer run between checks.
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                {
                    // The collected message box texts show which prompt held the form up.
                    throw new TimeoutException("The form did not get there; message boxes: " + string.Join(" | ", MessageBoxTexts));
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The buttons to click in the next message boxes; without one, OK, No or Cancel is clicked.
        /// </summary>
        public static void Answer(params string[] buttons)
        {
            foreach (var button in buttons)
            {
                // Answers are used in order, one per message box, whatever code shows the box.
                _answers.Enqueue(button);
            }
        }

        /// <summary>
        /// What to do in the next dialogs of the add-in's own, such as the connect dialog.
        /// </summary>
        public static void InDialog(params Action<Form>[] actions)
        {
            foreach (var action in actions)
            {
                _dialogActions.Enqueue(action);
            }
        }

        public static T Find<T>(this Control parent, string name) where T : Control
        {
            // Searches all nested controls. Single throws when the name matches no control or more
            // than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void ClickLink(this LinkLabel linkLabel)
        {
            // OnLinkClicked is protected, so it is reached by reflection. It raises LinkClicked
            // for the first link, as a click on the label would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(linkLabel, new object[] { new LinkLabelLinkClickedEventArgs(linkLabel.Links[0]) });
        }

        /// <summary>
        /// Puts a value in a cell and ends the edit, as a user who picks or types a value and leaves the cell.
        /// </summary>
        public static void EditCell(this DataGridView grid, int column, int row, object value)
        {
            grid.Rows[row].Cells[column].Value = value;
            // Setting Value alone does not raise CellEndEdit, so the protected OnCellEndEdit is
            // invoked to run the grid's end-of-edit handlers.
            typeof(DataGridView).GetMethod("OnCellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        private static void AnswerDialogs(object sender, EventArgs e)
        {

            // Only visible, modal, not yet handled forms are taken. The list copy lets handlers
            // open or close forms during the loop.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !_answered.Contains(f)).ToList())
            {
                _answered.Add(form);
                // A form is forgotten once it is hidden or shown again, so a dialog reused for a
                // second prompt is answered again.
                form.VisibleChanged += (s, args) => _answered.Remove(form);

                // Any other modal form is treated as an add-in dialog. With no action queued, it
                // is left open for the test to deal with.
                if (form.GetType().Name != "MessageBoxForm")
                {
                    if (_dialogActions.Count > 0)
                    {
                        _dialogActions.Dequeue()(form);
                    }

                    continue;
                }

                // The message text sits in a private field of the message box form. It is read by
                // reflection and kept for assertions and timeout messages.
                MessageBoxTexts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                var buttons = form.Controls.OfType<Button>().ToList();
                // An answer that matches no button falls back to the default button. First throws
                // if the box has none of OK, No or Cancel.
                var answer = _answers.Count > 0 ? _answers.Dequeue() : null;
                (buttons.FirstOrDefault(b => b.Text == answer) ?? buttons.First(b => b.Text == "OK" || b.Text == "No" || b.Text == "Cancel")).PerformClick();
            }
        }
    }
}
