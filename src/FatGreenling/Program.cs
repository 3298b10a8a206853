/*
 * Starts the Windows Forms app only when no other instance holds the named mutex and a network is
 * available, then runs FrmMain. Both refusals are raised as exceptions with fixed messages, and
 * the catch turns any exception into a message box: information icon for those two, error icon
 * otherwise.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace FatGreenling
{
    static class Program
    {
        /// <summary>
        /// Filled with product name and version at startup and used as the caption of every message
        /// box here.
        /// </summary>
        internal static string _sFrmTitle = string.Empty;

        private const string C_VERSION = @" v";
        private const string C_MUTEX_MSG = @"It is already running.";
        private const string C_CANNOT_CONNECT = "This device cannot connect to the Internet.";

        [STAThread]
        static void Main()
        {
            Mutex _mtx = null;

            try
            {
                _sFrmTitle = Application.ProductName + C_VERSION + Application.ProductVersion;

                _mtx = new Mutex(false, Application.ProductName);
                // A zero timeout makes the check return at once; false means the product-named
                // mutex is already owned, as by a running instance.
                if (_mtx.WaitOne(0, false) == false)
                {
                    throw new Exception(C_MUTEX_MSG);
                }
                if (NetworkInterface.GetIsNetworkAvailable() == false)
                {
                    throw new Exception(C_CANNOT_CONNECT);
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                if (ex.Message == C_MUTEX_MSG || ex.Message == C_CANNOT_CONNECT)
                {
                    MessageBox.Show(ex.Message, _sFrmTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(ex.Message, _sFrmTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                _mtx.Close();
                _mtx.Dispose();
                GC.Collect();
            }
        }
    }
}
