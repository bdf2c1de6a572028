using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Solar_Installer.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solar_Installer.Tests
{
    /// <summary>
    /// The program as Program.Main builds it, run on one UI thread against the device stand-in.
    /// </summary>
    public static class TestApp
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public static MainApp App;
        public static Common Common;
        public static InverterStandIn.Device Device;

        static TestApp()
        {
            Thread ui = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Dispose the window on its own thread before the test domain unloads; left to the
            // finalizers, Mono's X11 clean-up of its status bar can crash the runner.
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                if (App != null)
                    Ui(() => App.Dispose());
            };
        }

        public static void Ui(Action action)
        {
            Ui<object>(() => { action(); return null; });
        }

        public static T Ui<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        /// <summary>
        /// Starts the device stand-in and builds MainApp, answering the port search's Retry/Cancel
        /// box with Cancel as a user would (the test process has no -NOSCAN argument).
        /// </summary>
        public static void Start()
        {
            if (App != null)
                return;
            int port;
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            Device = new InverterStandIn.Device(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), false);
            Device.Start();
            Ui(() =>
            {
                Settings.Default.Reset();
                Settings.Default.MonitorPort = "udp:127.0.0.1:" + port;
                AnswerNextDialog(dialog => dialog.DialogResult = DialogResult.Cancel);
                App = new MainApp();
                Common = (Common)typeof(MainApp).GetField("_common", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App);
                App.Show();
            });
        }

        /// <summary>
        /// Answers the next modal form that opens on the UI thread. Call it on the UI thread before
        /// the step that opens the form.
        /// </summary>
        public static void AnswerNextDialog(Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }
    }
}
