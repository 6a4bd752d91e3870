using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using System.Windows.Forms;

namespace BelnoBex.Quamerio.VatSpy.Core
{
    /// <summary>
    /// The message loop is tied to the main form: closing the startup form does not end the
    /// application, while closing the main form calls ExitThread.
    /// </summary>
    internal class VatSpyAppContext : ApplicationContext
    {
        private readonly MainForm mMainForm;

        public VatSpyAppContext(IFormFactory formFactory)
        {
            // Created here but not shown; only the startup form is shown.
            mMainForm = formFactory.CreateMainForm();

            mMainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);

            formFactory.CreateStartupForm().Show();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExitThread();
        }
    }
}
