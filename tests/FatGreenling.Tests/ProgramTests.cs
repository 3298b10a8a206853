/*
 * Tests run the application's entry point in-process and inspect the first window it opens.
 * RunMain hooks Application.Idle to capture and close that window, then returns it. The second
 * test first holds the named mutex on another thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FatGreenling.Tests
{
    public class ProgramTests
    {
        private const string C_TITLE = @"FatGreenling v1.0.0";

        private static Form RunMain()
        {
            Form _frm = null;
            EventHandler _idle = (s, e) =>
            {
                // The null check keeps later idle events from closing other forms.
                if (_frm == null && Application.OpenForms.Count > 0)
                {
                    _frm = Application.OpenForms[0];
                    _frm.Close();
                }
            };

            Application.Idle += _idle;
            // Runs synchronously on this thread, so the idle handler must be attached beforehand.
            typeof(FrmMain).Assembly.EntryPoint.Invoke(null, null);
            Application.Idle -= _idle;
            return _frm;
        }

        [Fact]
        public void StartOpensMainWindow()
        {
            Form _frm = RunMain();

            Assert.IsType<FrmMain>(_frm);
            Assert.Equal(C_TITLE, _frm.Text);
        }

        [Fact]
        public void SecondCopyShowsMessage()
        {
            var _held = new ManualResetEvent(false);
            var _release = new ManualResetEvent(false);
            var _thd = new Thread(() =>
            {
                // Created with initial ownership, so the name is taken before RunMain starts.
                var _mtx = new Mutex(true, @"FatGreenling");
                _held.Set();
                _release.WaitOne();
                _mtx.ReleaseMutex();
            });
            _thd.Start();
            _held.WaitOne();

            try
            {
                Form _frm = RunMain();

                Assert.IsNotType<FrmMain>(_frm);
                Assert.Equal(C_TITLE, _frm.Text);
            }
            finally
            {
                // ReleaseMutex must run on the thread that acquired the mutex, hence signalling
                // that thread.
                _release.Set();
                _thd.Join();
            }
        }
    }
}
