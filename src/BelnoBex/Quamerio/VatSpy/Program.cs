/*
 * Starts the WinForms application and returns early when another copy is already running, unless a
 * debugger is attached. It then turns off menu animation and selection fade and checks that the
 * per-user data folder exists. Next it builds the Ninject kernel, loads the XML configuration from
 * that folder, and sets up the proxy and TLS 1.2 before running VatSpyAppContext. The config must
 * be loaded before the proxy is configured. Every exit after the animation change restores the
 * settings that were on before.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ninject;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;

namespace BelnoBex.Quamerio.VatSpy
{
    static class Program
    {
        /// <summary>
        /// Action codes passed to SystemParametersInfo: with pvParam false the setting is turned
        /// off, and with true it is turned on.
        /// </summary>
        const uint SPI_SETMENUANIMATION = 0x1003;
        const uint SPI_SETSELECTIONFADE = 0x1015;

        // configuration object filename
        const string CONFIG_OBJECT_FILENAME = "VATSpyConfig.xml";

        /// <summary>
        /// pvParam is declared as a bool so the on/off value is passed directly. fuWinIni is always
        /// 0 here, so no update-profile or broadcast flag is sent.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SystemParametersInfo(uint uAction, uint uParam, bool pvParam, int fuWinIni);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The single-instance check is skipped under a debugger, so a debug session can start
            // while another copy is running.
            if (!Debugger.IsAttached)
            {
                if (PrevInstance.Exists())
                    return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Menu animation and selection fade are switched off system-wide while the app runs.
            // The flags record which were on, so only those are switched back on when Main
            // ends.
            bool doRedoMenuAnimation = false;
            if (SystemInformation.IsMenuAnimationEnabled)
            {
                doRedoMenuAnimation = true;
                SystemParametersInfo(SPI_SETMENUANIMATION, 0, false, 0);
            }

            bool doRedoSelectionFade = false;
            if (SystemInformation.IsSelectionFadeEnabled)
            {
                doRedoSelectionFade = true;
                SystemParametersInfo(SPI_SETSELECTIONFADE, 0, false, 0);
            }

            // This is the roaming application data folder plus the product name. Main never
            // creates it, so if it is missing the program shows the message below and exits.
            string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Application.ProductName);

            // data folder doesn't exist
            if (!Directory.Exists(dataPath))
            {
                string text = "The " + Application.ProductName + " application data folder does not exist! " +
                              "Please reinstall " + Application.ProductName + ".";

                MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (doRedoMenuAnimation)
                    SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);
                if (doRedoSelectionFade)
                    SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
                return;
            }

            // The kernel is created only after the folder check passes. IVatSpyConfig is a
            // singleton, so the instance loaded here is the same one every other service receives.
            StandardKernel ninjectKernel = new StandardKernel(new Bindings());
            IVatSpyConfig config = ninjectKernel.Get<IVatSpyConfig>();

            // load configuration object
            try
            {
                string filePath = Path.Combine(dataPath, CONFIG_OBJECT_FILENAME);
                config.Load(filePath);
                // Assigned after Load returns, so the folder found at startup is the value left in
                // place. When Load throws, this line is skipped and Main exits through the catch.
                config.DataPath = dataPath;
            }
            catch (Exception ex)
            {
                string text = "The following error occurred while attempting to load configuration object:\n\n" +
                              ex.Message;

                MessageBox.Show(text, "Error Loading Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (doRedoMenuAnimation)
                    SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);
                if (doRedoSelectionFade)
                    SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
                return;
            }

            var proxyConfigurator = ninjectKernel.Get<IProxyConfigurator>();
            proxyConfigurator.Configure();
            // Sets TLS 1.2 as the only protocol for later ServicePointManager-based web requests,
            // replacing the default set.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Blocks until the application context ends the message loop. The settings restore
            // below runs only after that.
            Application.Run(ninjectKernel.Get<VatSpyAppContext>());

            if (doRedoMenuAnimation)
                SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);
            if (doRedoSelectionFade)
                SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
        }
    }
}
