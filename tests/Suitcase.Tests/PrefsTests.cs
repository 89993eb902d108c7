using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.MainView;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Preferences, "don't show again" and the restore of suppressed warnings.
    /// </summary>
    public class PrefsTests
    {
        static PrefsTests()
        {
            // Runs once per test process, on the UI thread, before any test here asks for a
            // confirmation.
            Ui.Run(() => SuppressibleConfirmationDialog.Init());
        }

        /// <summary>
        /// Runs the action on the next form that opens on the UI thread, e.g. a modal dialog.
        /// </summary>
        internal static void OnNextForm(Action<Form> action)
        {
            // A snapshot of the forms open now, so that only a form shown later counts as new.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            // A WinForms timer ticks on the UI thread through the message loop, which keeps
            // running while a modal dialog is open; it must be made inside Ui.Run for that reason.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                if (form != null)
                {
                    // The timer is disposed before the action runs, so a slow action or a dialog
                    // it opens cannot trigger a second call.
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        internal static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Searches depth first, checking each control before its descendants, and returns the
            // first match or null when none is found.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T }.Concat(new[] { Find(c, match) })).FirstOrDefault(c => c != null && match(c));
        }

        /// <summary>
        /// The dialog reads the main frame's licensing state when it is made; a bare frame stands in for it.
        /// </summary>
        internal static PrefsDialog NewPrefsDialog()
        {
            // The real frame is kept and put back in the finally block, even if the constructor
            // throws.
            MainFrame frame = Program.TheMainFrame;
            Program.TheMainFrame = (MainFrame)FormatterServices.GetUninitializedObject(typeof(MainFrame));
            GC.SuppressFinalize(Program.TheMainFrame);
            try
            {
                // The returned dialog belongs to the caller, who disposes it.
                return new PrefsDialog();
            }
            finally
            {
                Program.TheMainFrame = frame;
            }
        }

        static PrefsDO Prefs()
        {
            // The listener is opened before the request, and the first prefs answer is returned.
            using (var prefs = new Ui.Events<GetPrefsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                return prefs.Next().Data;
            }
        }

        [Fact]
        public void GeneralSettingsAreStoredAndShownWhenPreferencesOpenAgain()
        {
            Ui.NewVault();
            PrefsDO stored = Prefs();
            Ui.Run(() =>
            {
                using (PrefsDialog dialog = NewPrefsDialog())
                {
                    dialog.SetData(stored);
                    dialog.Show();
                    // The values are changed on a shown dialog and then closed; the second half
                    // makes a new dialog from freshly read prefs to show they were stored.
                    Find<CheckBox>(dialog, c => c.Name == "autoUpdateCheckBox").Checked = !stored.AutoUpdate;
                    Find<RadioButton>(dialog, c => c.Name == "overrideRadioButton").Checked = true;
                    Find<CheckBox>(dialog, c => c.Name == "enableDocTrackingCheckBox").Checked = false;
                    dialog.Close();
                }
            });

            PrefsDO again = Prefs();
            Ui.Run(() =>
            {
                using (PrefsDialog dialog = NewPrefsDialog())
                {
                    dialog.SetData(again);
                    Assert.Equal(!stored.AutoUpdate, Find<CheckBox>(dialog, c => c.Name == "autoUpdateCheckBox").Checked);
                    Assert.True(Find<RadioButton>(dialog, c => c.Name == "overrideRadioButton").Checked);
                    Assert.False(Find<CheckBox>(dialog, c => c.Name == "enableDocTrackingCheckBox").Checked);
                    // The vault path box shows the vault made by Ui.NewVault.
                    Assert.Equal(Ui.Vault, Find<TextBox>(dialog, c => c.Name == "vaultPathTextBox").Text);
                }
            });
        }

        [Fact]
        public void WizardPagesStoreTheirChoicesAndFinishOnce()
        {
            Ui.NewVault();
            using (var google = new Ui.Events<GoogleFontsEnabledChangedEventArgs>())
            using (var wizardShown = new Ui.Events<ShowWizardEventArgs>())
            {
                Ui.Run(() =>
                {
                    MainFrame frame = Program.TheMainFrame;
                    Program.TheMainFrame = (MainFrame)FormatterServices.GetUninitializedObject(typeof(MainFrame));
                    GC.SuppressFinalize(Program.TheMainFrame);
                    FirstLaunchWizard wizard;
                    try
                    {
                        wizard = new FirstLaunchWizard { Dock = DockStyle.Fill };
                    }
                    finally
                    {
                        Program.TheMainFrame = frame;
                    }
                    using (Form host = new Form())
                    {
                        host.Controls.Add(wizard);
                        host.Show();
                        wizard.SetFromPrefs(0, false, true, false, false);
                        Func<string, Button> button = text => Find<Button>(wizard, b => b.Visible && b.Text == text);
                        Find<CheckBox>(wizard, c => c.Name == "enableGoogleFontsCheckbox").Checked = true;
                        // Three Continue clicks move through the pages, with choices ticked on the
                        // pages where those boxes appear.
                        button(SuitcaseResources.Wizard_ContinueButton).PerformClick();
                        button(SuitcaseResources.Wizard_ContinueButton).PerformClick();
                        Find<CheckBox>(wizard, c => c.Name == "checkForUpdatesCheckBox").Checked = true;
                        button(SuitcaseResources.Wizard_ContinueButton).PerformClick();
                        // The system fonts box must be visible on the last page before Finish.
                        Assert.NotNull(Find<CheckBox>(wizard, c => c.Name == "systemFontsCheckBox" && c.Visible));
                        button(SuitcaseResources.Wizard_FinishButton).PerformClick();
                    }
                });
                // The Google Fonts choice comes back as an event and the update choice as stored
                // prefs.
                Assert.True(google.Next().Data.Enabled);
                Assert.True(Prefs().AutoUpdate);
                // After startup is signalled complete, no wizard event may arrive within 500 ms,
                // which shows the wizard finishes only once.
                Ui.Run(() => UICoreManager.Instance.SignalUIStartupComplete(false));
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                Prefs();
                Assert.True(wizardShown.None(500));
            }
            // Later new vaults start before the EULA and the wizard again.
            using (var done = new Ui.Events<SetVaultLocationCompletedEventArgs>())
            {
                // A new vault whose vault.json holds only "{}" is set up and the test waits for it
                // to finish, before Ui.NewVault gives the next test a fresh one.
                string fresh = Ui.NewFolder();
                System.IO.File.WriteAllText(System.IO.Path.Combine(fresh, "vault.json"), "{}");
                Ui.Run(() => UICoreManager.Instance.SetVault(fresh, false, true));
                done.Next();
            }
            Ui.NewVault();
        }

        [Fact]
        public void DontShowAgainSilencesAConfirmationUntilWarningsAreRestored()
        {
            Ui.NewVault();
            int shown = 0;
            Func<bool> confirm = () => Ui.Run(() => SuppressibleConfirmationDialog.ConfirmRemoveAllTempFonts());

            // Ticked and confirmed: the dialog is not shown again and counts as confirmed.
            Ui.Run(() => OnNextForm(form =>
            {
                // Counts each time the confirmation appears, then ticks the form's first check box
                // and confirms.
                shown++;
                Find<CheckBox>(form, c => true).Checked = true;
                Find<Button>(form, b => b.Text == SuitcaseResources.RemoveAllTemporaryFontsButton).PerformClick();
            }));
            Assert.True(confirm());
            // The second call returns true without showing the dialog, so the count stays at 1.
            Assert.True(confirm());
            Assert.Equal(1, shown);

            PrefsDO stored = Prefs();
            using (var state = new Ui.Events<SetSuppressedDialogStateEventArgs>())
            {
                Ui.Run(() =>
                {
                    using (PrefsDialog dialog = NewPrefsDialog())
                    {
                        dialog.SetData(stored);
                        dialog.Show();
                        Button restore = Find<Button>(dialog, b => b.Name == "restoreWarningsButton");
                        // Restoring warnings disables the button and sends a suppression state in
                        // which the flag for this confirmation is false.
                        restore.PerformClick();
                        Assert.False(restore.Enabled);
                    }
                });
                Assert.False(state.Next().Data.State["suppressDeleteAllTempFontsDialog"]);
            }
            // Cancel makes the confirmation return false, and a count of 2 proves the dialog
            // appeared again.
            Ui.Run(() => OnNextForm(form => { shown++; Find<Button>(form, b => b.Text == SuitcaseResources.Cancel).PerformClick(); }));
            Assert.False(confirm());
            Assert.Equal(2, shown);
        }
    }
}
