/*
 * Owns the application's message loop. It builds the main form hidden and shows only the startup
 * form, which drives loading. Closing the main form saves the configuration and ends the thread.
 * Closing the startup form ends the application only when VATSpy.Exit is set.
 */
using System.Windows.Forms;

namespace VATSpy
{
    internal class VATSpyAppContext : ApplicationContext
    {
        private StartupForm  mStartupForm;
        private MainForm     mMainForm;

        public VATSpyAppContext()
        {
            mMainForm = new MainForm();
            mMainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            mStartupForm = new StartupForm(mMainForm);
            mStartupForm.FormClosed += new FormClosedEventHandler(StartupForm_FormClosed);
            mStartupForm.Show();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VATSpyConfig.Instance.Save();
            Application.ExitThread();
        }

        private void StartupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A normal splash close leaves Exit unset, so the main form keeps the application
            // alive.
            if (VATSpy.Exit == true)
            {
                mMainForm.Close();
                ExitThread();
            }
        }
    }
}
