using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Suitcase.LibraryPane.TreeView;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// The program started as SuitcaseApplicationContext starts it, in an application domain of its
    /// own, so its main window and singletons live apart from the other tests. Code handed to
    /// OnUi runs there on the program's UI thread; it must capture nothing.
    /// </summary>
    public sealed class RunningProgram : MarshalByRefObject, IDisposable
    {
        private RunningProgram inDomain;
        private Form anchor;

        public static RunningProgram Start(string vault = null)
        {
            Environment.SetEnvironmentVariable("SUITCASE_VAULT", vault ?? Ui.NewFolder());
            AppDomain domain = AppDomain.CreateDomain("program-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            RunningProgram program = (RunningProgram)domain.CreateInstanceAndUnwrap(typeof(RunningProgram).Assembly.FullName, typeof(RunningProgram).FullName);
            program.StartInDomain();
            return new RunningProgram { inDomain = program };
        }

        public void StartInDomain()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                OpenDisplay();
                anchor = new Form();
                IntPtr anchorHandle = anchor.Handle;
                Program.TheMainFrame = new MainFrame();
                IntPtr handle = Program.TheMainFrame.Handle;
                Program.Init();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        /// <summary>
        /// Makes Windows Forms' own connection to the X display before anything starts GDI+.
        /// Mono's GDI+ opens and closes a connection of its own when it starts, and a busy Xvfb
        /// can drop a connection opened right after one closed, which leaves Windows Forms
        /// without a display and the thread that waits for the window waiting for ever.
        /// </summary>
        internal static void OpenDisplay()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").TypeHandle);
        }

        public string OnUi(Func<string> func)
        {
            return inDomain != null ? inDomain.OnUi(func) : (string)anchor.Invoke(func);
        }

        /// <summary>
        /// Clicks the visible button with this text on any open window; false when there is none.
        /// </summary>
        public bool Click(string text)
        {
            return inDomain != null ? inDomain.Click(text) : (bool)anchor.Invoke(new Func<bool>(() =>
            {
                Button button = Application.OpenForms.Cast<Form>().Where(f => f.Visible)
                    .SelectMany(f => Descendants(f)).OfType<Button>()
                    .FirstOrDefault(b => b.Visible && b.Enabled && b.Text == text);
                if (button != null)
                {
                    anchor.BeginInvoke(new MethodInvoker(button.PerformClick));
                }
                return button != null;
            }));
        }

        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// A left click at this point of the control, as its mouse handlers get it from the window system.
        /// </summary>
        internal static void Click(Control control, int x, int y)
        {
            foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
            {
                typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }
        }

        /// <summary>
        /// The fonts the font pane holds, as it answers for them.
        /// </summary>
        internal static System.Collections.Generic.ISet<Suitcase.DataObjects.FontDO> PaneFonts()
        {
            GetFontPaneFontsEventArgs args = new GetFontPaneFontsEventArgs();
            new GetFontPaneFontsEvent().OnEvent(null, args);
            return args.Fonts;
        }

        internal static Suitcase.FontPane.TileView.TileView FontPane()
        {
            return Descendants(Program.TheMainFrame).OfType<Suitcase.FontPane.TileView.TileView>().Single();
        }

        /// <summary>
        /// The font pane's layout of its tiles.
        /// </summary>
        internal static Suitcase.FontPane.TileView.TileViewLayoutEngine Layout()
        {
            return (Suitcase.FontPane.TileView.TileViewLayoutEngine)typeof(Suitcase.FontPane.TileView.TileViewBase)
                .GetField("layoutEngine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(FontPane());
        }

        internal static LibraryTreeView LibraryPane()
        {
            return Descendants(Program.TheMainFrame).OfType<LibraryTreeView>().Single();
        }

        public static T Until<T>(Func<T> probe, Func<T, bool> done, int timeoutMs = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            T value = probe();
            while (!done(value) && watch.ElapsedMilliseconds < timeoutMs)
            {
                Thread.Sleep(100);
                value = probe();
            }
            Assert.True(done(value), "timed out waiting; last value: " + value);
            return value;
        }

        /// <summary>
        /// Agrees to the licence and goes through the wizard, as a new user does.
        /// </summary>
        public void ToMainWindow()
        {
            Until(() => Click("Agree"), clicked => clicked);
            for (int page = 0; page < 4; page++)
            {
                Until(() => Click(page < 3 ? "Continue" : "Finish"), clicked => clicked);
                Thread.Sleep(300);
            }
            Until(() => OnUi(() => LibraryPane().Visible && Program.TheMainFrame.Visible ? LibraryPane().Nodes.Count.ToString() : "0"), count => count != "0");
        }

        /// <summary>
        /// Quits the program as its Quit command does, so that its UI thread ends; the domain
        /// itself stays to the end of the run, as unloading it waits on finalizers Mono does not
        /// finish.
        /// </summary>
        public void Dispose()
        {
            if (inDomain != null)
            {
                inDomain.Dispose();
            }
            else
            {
                anchor.Invoke(new MethodInvoker(MainApplication.Quit));
            }
        }
    }

    public class StartTests
    {
        [Fact]
        public void NewVaultStartsWithTheEulaThenTheWizardThenTheMainWindowWithItsPanes()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                RunningProgram.Until(() => program.OnUi(() => string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name))),
                    windows => windows == "EULADialog");
                program.ToMainWindow();
                Assert.Equal("True", program.OnUi(() => (Program.TheMainFrame.MainMenuStrip.Visible && Program.TheMainFrame.MainToolBar.Visible).ToString()));
                Assert.Contains(SuitcaseResources.ApplicationName, program.OnUi(() => Program.TheMainFrame.Text));
            }
        }

        [Fact]
        public void DeclinedConfirmationSendsNothingAndAcceptedOneDeletes()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                Func<string> libraries = () => string.Join(",", RunningProgram.LibraryPane().Nodes.Cast<TreeNode>()
                    .SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
                string before = program.OnUi(libraries);
                Assert.NotEqual(string.Empty, before);

                program.OnUi(() => { RunningProgram.LibraryPane().Focus(); RunningProgram.LibraryPane().SelectAll(); return null; });
                program.OnUi(() => { UIEventHandlers.Delete(); return null; });
                RunningProgram.Until(() => program.Click(SuitcaseResources.Cancel), clicked => clicked);
                Thread.Sleep(1500);
                Assert.Equal(before, program.OnUi(libraries));

                program.OnUi(() => { RunningProgram.LibraryPane().Focus(); return null; });
                program.OnUi(() => { UIEventHandlers.Delete(); return null; });
                RunningProgram.Until(() => program.Click(SuitcaseResources.OK), clicked => clicked);
                RunningProgram.Until(() => program.OnUi(libraries), now => now != before);
            }
        }
    }
}
