/*
 * Runs each test's forms on an STA thread of their own and drives them through reflection. Run
 * polls the open forms with a timer and hands each queued Step to the form it asks for, while
 * Answer steps record and click message boxes. Key, Click and Raise call a control's protected On
 * methods so its handlers run without real input. Find looks controls up by name anywhere below a
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace MobiPDFScanner.Tests
{
    /// <summary>
    /// Drives the forms as a person would. Run shows a form on a UI thread of its own; each step
    /// waits until the newest visible form is of the type it asks for, then acts on it from the
    /// message loop, so a step can open a modal dialog and the next step act on that.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The private form type MessageBox shows, looked up by name so Answer steps can be matched
        /// to it.
        /// </summary>
        private static readonly Type MessageBoxForm = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);

        /// <summary>The text of every message box answered by Answer, in order.</summary>
        public static readonly List<string> Messages = new List<string>();

        public class Step
        {
            public Type FormType;
            public Action<Form> Act;
        }

        public static Step On<T>(Action<T> act) where T : Form
        {
            // Matching uses IsInstanceOfType, so a step for a base type also accepts a derived
            // form.
            return new Step { FormType = typeof(T), Act = f => act((T)f) };
        }

        /// <summary>Answers the next message box with the button of that text.</summary>
        public static Step Answer(string button)
        {
            return new Step
            {
                FormType = MessageBoxForm,
                Act = f =>
                {
                    // The text is read from the private msgbox_text field before the click, since
                    // the box closes after it.
                    Messages.Add((string)MessageBoxForm.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // First throws when no button has that text, which fails the run through the
                    // step's catch.
                    f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                }
            };
        }

        public static void Run(Func<Form> create, params Step[] steps)
        {
            Exception failure = null;
            Queue<Step> queue = new Queue<Step>(steps);
            Thread ui = new Thread(() =>
            {
                Form actingOn = null;
                // One deadline for the whole run, not for each step.
                DateTime deadline = DateTime.Now.AddSeconds(60);
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // The last visible form in OpenForms is taken as the one on top; hidden forms
                    // are skipped.
                    Form newest = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (DateTime.Now > deadline)
                    {
                        // Only the first failure is kept; CloseAll closes every form so ShowDialog
                        // returns and the thread can end.
                        failure = failure ?? new TimeoutException(queue.Count + " steps were not reached; the newest form is " + newest);
                        CloseAll(queue);
                    }
                    else if (queue.Count > 0 && newest != null && newest != actingOn && queue.Peek().FormType.IsInstanceOfType(newest))
                    {
                        // The step leaves the queue before it runs, so a later tick cannot pick it
                        // up again.
                        Step step = queue.Dequeue();
                        Form target = newest;
                        actingOn = target;
                        // BeginInvoke runs the act from the message loop, not inside Tick; an act
                        // that opens a modal dialog waits there while the dialog's own loop keeps
                        // the timer ticking, so the next step can act on the dialog.
                        target.BeginInvoke((Action)delegate
                        {
                            try
                            {
                                step.Act(target);
                            }
                            catch (Exception ex)
                            {
                                failure = failure ?? ex;
                                CloseAll(queue);
                            }
                            // Cleared only when no nested step has taken actingOn over, so a later
                            // step may act on this same form once this act has returned.
                            if (actingOn == target) actingOn = null;
                        });
                    }
                };
                timer.Start();
                try
                {
                    // ShowDialog blocks until the first form closes; an exception from create or
                    // from showing it becomes the failure.
                    create().ShowDialog();
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
                timer.Stop();
                timer.Dispose();
            });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            // A failure is reported ahead of unreached steps, since CloseAll has emptied the
            // queue.
            if (failure != null) throw new Exception("The UI run failed", failure);
            if (queue.Count > 0) throw new Exception(queue.Count + " steps were not reached");
        }

        private static void CloseAll(Queue<Step> queue)
        {
            queue.Clear();
            // Reverse closes the newest first, dialogs before their owners; ToArray copies because
            // closing changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray()) form.Close();
        }

        /// <summary>A key press: KeyDown, KeyPress for Enter and Escape, then KeyUp.</summary>
        public static void Key(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
            // Keys.Return is 13, '\r', and Keys.Escape is 27, the escape character, so only these
            // two are sent as typed characters.
            if (key == Keys.Return || key == Keys.Escape) Raise(control, "OnKeyPress", new KeyPressEventArgs((char)key));
            Raise(control, "OnKeyUp", new KeyEventArgs(key));
        }

        public static void Click(Control control)
        {
            Raise(control, "OnClick", EventArgs.Empty);
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            // GetMethod with NonPublic and Instance also finds inherited protected methods, so any
            // control's On method can be called.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches every nested control; [0] throws when none has the name, and the cast
            // throws when the type differs.
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
