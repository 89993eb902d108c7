using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suitcase.Tests
{
    /// <summary>
    /// The program's UI thread for the tests: a message loop on which UICoreManager is built over
    /// the core stand-in, with a new vault folder for the whole run.
    /// </summary>
    public static class Ui
    {
        private static Form pump;

        public static string Vault { get; private set; } = NewFolder();

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "suitcase-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Points the core at a new, empty vault, as choosing a new vault in Preferences does.
        /// </summary>
        public static void NewVault()
        {
            using (var done = new Events<SetVaultLocationCompletedEventArgs>())
            {
                string folder = NewFolder();
                Run(() => UICoreManager.Instance.SetVault(folder, true, false));
                done.Next();
                Vault = folder;
            }
        }

        static Ui()
        {
            Environment.SetEnvironmentVariable("SUITCASE_VAULT", Vault);
            // The thread touches no static of this class while its type initializer runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            Form form = null;
            Thread thread = new Thread(() =>
            {
                RunningProgram.OpenDisplay();
                form = new Form();
                IntPtr handle = form.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            pump = form;
            Run(() => { var manager = UICoreManager.Instance; });
        }

        public static void Run(Action action)
        {
            pump.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)pump.Invoke(func);
        }

        /// <summary>
        /// Starts an action on the UI thread without waiting, for one that opens a modal window.
        /// </summary>
        public static void Post(Action action)
        {
            pump.BeginInvoke(action);
        }

        /// <summary>
        /// Waits for a visible window that holds a control with this text, and runs the answer on
        /// it on the UI thread.
        /// </summary>
        public static void Answer(string text, Action<Form> answer, int timeoutMs = 10000)
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            Form window = null;
            while (window == null && watch.ElapsedMilliseconds < timeoutMs)
            {
                Thread.Sleep(50);
                window = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && Find<Control>(f, text) != null));
            }
            Assert.True(window != null, "no window with " + text);
            Run(() => answer(window));
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = (child is T && child.Text == text) ? (T)child : Find<T>(child, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Listens for one kind of event, as the program does, and hands out what arrives.
        /// </summary>
        public sealed class Events<T> : IDisposable
        {
            private readonly BlockingCollection<T> received = new BlockingCollection<T>();
            private readonly AutoListener<T> listener;

            public Events()
            {
                listener = Run(() => new AutoListener<T>((sender, args) => received.Add(args)));
            }

            public T Next(int timeoutMs = 10000)
            {
                T args;
                Assert.True(received.TryTake(out args, timeoutMs), "no " + typeof(T).Name + " arrived");
                return args;
            }

            public bool None(int waitMs = 1500)
            {
                T args;
                return !received.TryTake(out args, waitMs);
            }

            public void Dispose()
            {
                listener.Unregister();
            }
        }
    }
}
