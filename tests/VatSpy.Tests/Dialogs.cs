using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// Drives the program's modal dialogs as a user would: act runs once the dialog is shown;
    /// every message box raised meanwhile is answered with Answer, its caption kept in Boxes, and
    /// every InputBox gets the next of Inputs typed in and OK pressed.
    /// </summary>
    class Dialogs
    {
        public DialogResult Answer = DialogResult.OK;
        public readonly List<string> Boxes = new List<string>();
        public readonly Queue<string> Inputs = new Queue<string>();

        public DialogResult Run(Form form, Action act, IWin32Window owner = null)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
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
            };
            Exception failure = null;
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    act();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // A dialog that act left open is cancelled.
                if (form.DialogResult == DialogResult.None)
                    form.DialogResult = DialogResult.Cancel;
            }));
            timer.Start();
            var result = form.ShowDialog(owner);
            timer.Stop();
            if (failure != null)
                throw new Exception("In the dialog: " + failure.Message, failure);
            return result;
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
