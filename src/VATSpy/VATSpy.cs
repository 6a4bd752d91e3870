/*
 * Entry point of the desktop application. It returns at once if another instance is running.
 * Otherwise it switches off the system-wide menu animation and selection fade, checks that the
 * per-user application data folder exists, loads the XML configuration from that folder, applies
 * the proxy settings and runs the application context. Each early return and the normal end turn
 * back on whichever effects were on at startup. ConfigureProxy reads the loaded configuration, so
 * it depends on Load having succeeded, and it can run again later because the system proxy is
 * captured once in sDefaultProxy.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VATSpy
{
    static class VATSpy
    {
        /// <summary>
        /// pvParam is declared bool so the on/off value for these set actions can be passed
        /// directly, and a fuWinIni of 0 means the change is not written to the user profile.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SystemParametersInfo(uint uAction, uint uParam, bool pvParam, int fuWinIni);

        private const string CONFIG_OBJECT_FILE = "VATSpyConfig.xml";

        private static bool sExit = false;
        private static bool sReenableMenuAnimation = false;
        private static bool sReenableSelectionFade = false;
        /// <summary>
        /// Captured when the class initializes, before ConfigureProxy replaces
        /// WebRequest.DefaultWebProxy, so the system proxy can be put back later.
        /// </summary>
        private static IWebProxy sDefaultProxy = WebRequest.DefaultWebProxy;
        private static string sDataPath;

        private const uint SPI_SETMENUANIMATION = 0x1003;
        private const uint SPI_SETSELECTIONFADE = 0x1015;

        // Main help URL
        public const String MAIN_HELP_URL = "http://www.brirevik.com/VATSpy/index.php#docs";

        // VATAware URL Formats
        public const String VATAWARE_CALLSIGN_URL_FMT  = "http://www.vataware.com/callsign.cfm?callsign={0}";
        public const String VATAWARE_CID_URL_FMT       = "http://www.vataware.com/pilot.cfm?cid={0}";
        public const String VATAWARE_APT_URL_FMT       = "http://www.vataware.com/airport.cfm?airport={0}";

        // Simroutes URL Formats
        public const String SIMROUTES_RTE_DETAILS_URL_FMT = "http://www.simroutes.com/fb2/vatspy.aspx?app=vatspy&dep={0}&arr={1}&route={2}&hash={3}";

        // Suffix to be appended to version string (ie 1.0.3166) of application for BETA builds
        public const String BETA_VERSION_SUFFIX = "";

        public static Boolean Exit
        {
            get { return sExit;  }
            set { sExit = value; }
        }

        public static String DataPath
        {
            get { return sDataPath;  }
        }

        [STAThread]
        static void Main()
        {
            // Returning here comes before any system setting is changed, so nothing needs
            // restoring.
            if (SingleInstance.PrevInstance.Exists())
                return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Menu animation is a system-wide setting, so it is switched off only if it was on,
            // and that is remembered so it can be turned back on when Main ends.
            if (SystemInformation.IsMenuAnimationEnabled)
            {
                sReenableMenuAnimation = true;
                SystemParametersInfo(SPI_SETMENUANIMATION, 0, false, 0);
            }

            if (SystemInformation.IsSelectionFadeEnabled)
            {
                sReenableSelectionFade = true;
                SystemParametersInfo(SPI_SETSELECTIONFADE, 0, false, 0);
            }

            // The folder name is the product name under the roaming application data folder,
            // joined with a backslash, and it is only checked here, never created.
            sDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Application.ProductName;
            if (!Directory.Exists(sDataPath))
            {
                string message = "The " + Application.ProductName + " application data folder does not exist! " +
                    "Please reinstall " + Application.ProductName + ".";
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (sReenableMenuAnimation)
                    SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);
                if (sReenableSelectionFade)
                    SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
                return;
            }

            // On failure the configuration's Error text is shown, and the effects are restored
            // before returning, just as on the missing-folder path.
            if (!VATSpyConfig.Instance.Load(sDataPath + "\\" + CONFIG_OBJECT_FILE, false))
            {
                string errorMessage = "The following error occurred while attempting to load configuration object:\n\n" + VATSpyConfig.Instance.Error;
                MessageBox.Show(errorMessage, "Error Loading Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (sReenableMenuAnimation)
                    SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);
                if (sReenableSelectionFade)
                    SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
                return;
            }

            ConfigureProxy();

            VATSpyAppContext appContext = new VATSpyAppContext();
            // Run blocks until the context ends the message loop, and the restores below happen
            // only if Run returns normally.
            Application.Run(appContext);

            if (sReenableMenuAnimation)
                SystemParametersInfo(SPI_SETMENUANIMATION, 0, true, 0);

            if (sReenableSelectionFade)
                SystemParametersInfo(SPI_SETSELECTIONFADE, 0, true, 0);
        }

        public static void ConfigureProxy()
        {
            if (VATSpyConfig.Instance.UseProxy)
            {
                NetworkCredential cred = null;
                // A credential is built when either the user name or the password is non-empty,
                // and when both are empty cred stays null so no credentials are assigned.
                if (VATSpyConfig.Instance.ProxyUser.Length > 0 || VATSpyConfig.Instance.ProxyPassword.Length > 0)
                {
                    cred = new NetworkCredential();
                    cred.UserName = VATSpyConfig.Instance.ProxyUser;
                    cred.Password = VATSpyConfig.Instance.ProxyPassword;
                }

                // With the default proxy chosen, the captured system proxy is reinstated and the
                // credentials are set on that same object.
                if (VATSpyConfig.Instance.UseDefaultProxy)
                {
                    WebRequest.DefaultWebProxy = sDefaultProxy;
                    if (cred != null)
                        WebRequest.DefaultWebProxy.Credentials = cred;
                }
                else
                {
                    // The proxy is built from the configured host address and port.
                    WebProxy proxy = new WebProxy(VATSpyConfig.Instance.ProxyAddress, VATSpyConfig.Instance.ProxyPort);
                    if (cred != null)
                        proxy.Credentials = cred;

                    WebRequest.DefaultWebProxy = proxy;
                }
            }
            else
            {
                // When proxy use is off, the captured system proxy is restored, undoing any custom
                // proxy from an earlier call.
                WebRequest.DefaultWebProxy = sDefaultProxy;
            }
        }
    }
}
