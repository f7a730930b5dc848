using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ControllerSim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelraZo.Tests
{
    /// <summary>The program's main window on a UI thread of its own, as Program.Main runs it.</summary>
    internal sealed class AppHost : IDisposable
    {
        public MelraZo_App Form;
        private static Control marshal;

        /// <summary>
        /// One UI thread for the whole run: Mono ties the synchronization context of the first
        /// message loop to its thread, so every window of the tests lives on that thread.
        /// </summary>
        private static Control UiThread()
        {
            if (marshal == null)
            {
                ManualResetEvent started = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    marshal = new Control();
                    marshal.CreateControl();
                    started.Set();
                    System.Windows.Forms.Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                started.WaitOne();
            }
            return marshal;
        }

        public AppHost()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            UiThread().Invoke(new MethodInvoker(() =>
            {
                Form = new MelraZo_App();
                Form.Shown += (s, e) => ready.Set();
                Form.Show();
            }));
            Assert.True(ready.WaitOne(30000), "main window did not open");
        }

        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        /// <summary>Starts a handler that opens a modal dialog, without waiting for it.</summary>
        public void Post(Action a) => Form.BeginInvoke(a);

        public T Field<T>(string name) => Ui(() => (T)typeof(MelraZo_App).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));

        public void Call(string method, params object[] args)
        {
            Ui(() => typeof(MelraZo_App).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args));
        }

        /// <summary>Clicks a button of the main window by its name: runs the handler the designer wires to it.</summary>
        public void Click(string button) => Post(() => Call(button + "_Click", Field<Button>(button), EventArgs.Empty));

        public DataGridView Grid => Field<DataGridView>("dataGridView");

        public XenaxData Row(string ip) => Ui(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => (XenaxData)r.DataBoundItem).FirstOrDefault(r => r.IpAddress == ip));

        public static void WaitFor(Func<bool> condition, string what, int ms = 20000)
        {
            for (int i = 0; i < ms / 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), what);
        }

        /// <summary>Waits for an open window with the given title and hands it back.</summary>
        public Form WaitForForm(string title, int ms = 20000)
        {
            Form found = null;
            WaitFor(() => (found = Ui(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible))) != null, "no window " + title, ms);
            return found;
        }

        /// <summary>Searches with the Search button and waits until the search is over.</summary>
        public void Search(int rows)
        {
            Click("btn_SearchXENAX");
            WaitFor(() => Field<bool>("searchFinish") && Ui(() => Grid.Rows.Count) >= rows, "search found " + rows + ", not " + Ui(() => Grid.Rows.Count) + (Field<bool>("searchFinish") ? " (finished)" : ""));
        }

        /// <summary>Makes a row the current one, as a click on it does.</summary>
        public void Enter(string ip)
        {
            Ui(() =>
            {
                DataGridViewRow row = Grid.Rows.Cast<DataGridViewRow>().First(r => ((XenaxData)r.DataBoundItem).IpAddress == ip);
                Grid.CurrentCell = row.Cells["Type"];
            });
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
        }
    }

    /// <summary>Simulated controllers on the namespace's subnet 10.10.0.0/24, new for each test.</summary>
    internal sealed class Controllers : IDisposable
    {
        private static int next = 20;
        public readonly SimHost Host = new SimHost();

        public SimController Add(string type, bool boot = false)
        {
            int n = Interlocked.Increment(ref next);
            SimController c = new SimController(type, "10.10.0." + n, "00-50-C2-00-10-" + n.ToString("X2"), "Axis" + n) { InBootloader = boot };
            return Host.Add(c);
        }

        public Controllers()
        {
            Host.ListenBroadcast();
        }

        public void Dispose()
        {
            Host.Stop();
            Thread.Sleep(300);
        }
    }
}
