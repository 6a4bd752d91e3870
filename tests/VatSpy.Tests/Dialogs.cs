using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using Xunit;

// Mono's WinForms and its fontconfig-based drawing are not thread-safe (two test classes drawing
// at once crashed in libfontconfig), so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// Answers the program's dialogs as a user would: every message box is answered with Answer,
    /// its caption kept in Boxes, and every InputBox gets the next of Inputs typed in and OK
    /// pressed.
    /// </summary>
    class Dialogs
    {
        public DialogResult Answer = DialogResult.OK;
        public readonly List<string> Boxes = new List<string>();
        public readonly Queue<string> Inputs = new Queue<string>();

        /// <summary>
        /// Runs act, answering the dialogs that come up meanwhile.
        /// </summary>
        public void Run(Action act)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                act();
            }
        }

        /// <summary>
        /// Shows the form as a modal dialog and, once it is shown, runs the steps one after
        /// another, each from the dialog's message loop; a dialog the steps leave open is
        /// cancelled. Fails if the dialog closes before its last step.
        /// </summary>
        public DialogResult Run(Form form, IWin32Window owner, params Action[] steps)
        {
            Exception failure = null;
            var done = 0;
            MethodInvoker step = null;
            step = () =>
            {
                if (!form.Visible)
                    return;
                try
                {
                    steps[done++]();
                }
                catch (Exception ex)
                {
                    failure = ex;
                    done = steps.Length;
                }
                if (done < steps.Length)
                    form.BeginInvoke(step);
                else if (form.DialogResult == DialogResult.None)
                    form.DialogResult = DialogResult.Cancel;
            };
            form.Shown += (s, e) => form.BeginInvoke(step);
            var result = DialogResult.None;
            Run(() => result = form.ShowDialog(owner));
            if (failure != null)
                throw new Exception("In the dialog: " + failure.Message, failure);
            if (done < steps.Length)
                throw new Exception("The dialog closed after step " + done);
            return result;
        }

        private void AnswerDialogs()
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
            {
                Boxes.Add(box.Text);
                box.DialogResult = Answer;
            }
            foreach (var input in Application.OpenForms.OfType<InputBox>().Where(f => f.Visible && Inputs.Count > 0).ToList())
            {
                Find<TextBox>(input, "TxtResponse").Text = Inputs.Dequeue();
                Click(input, "BtnOk");
            }
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }
    }
}
