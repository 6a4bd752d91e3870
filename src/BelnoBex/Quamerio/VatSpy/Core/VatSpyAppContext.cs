using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using System.Windows.Forms;

namespace BelnoBex.Quamerio.VatSpy.Core
{
    /// <summary>
    /// The message loop is tied to the main form: closing the main form calls ExitThread. The
    /// startup form ends the application only when it closes before the main form was shown,
    /// i.e. after a data or coastline load error.
    /// </summary>
    internal class VatSpyAppContext : ApplicationContext
    {
        private readonly MainForm mMainForm;

        public VatSpyAppContext(IFormFactory formFactory)
        {
            // Created here but not shown; only the startup form is shown.
            mMainForm = formFactory.CreateMainForm();

            mMainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);

            var startupForm = formFactory.CreateStartupForm();
            startupForm.FormClosed += new FormClosedEventHandler(StartupForm_FormClosed);
            startupForm.Show();
        }

        private void StartupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!mMainForm.Visible)
                ExitThread();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExitThread();
        }
    }
}
