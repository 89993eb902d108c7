/*
 * Runs the Collect For Output command. The target is read from EnablementManager and the folder
 * dialog is shown. On OK, either the fonts are collected into a subfolder of the chosen path, or
 * the first selected document's fonts are collected into the chosen path itself.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Suitcase.Properties;
using Suitcase.DataObjects;
using Suitcase.BaseControls;

namespace Suitcase
{
    /// <summary>
    /// Implements the "Collect For Output" menu command.
    /// </summary>
    public class CollectForOutputMenuItem : BaseToolStripMenuItem
    {
        public CollectForOutputMenuItem()
        {
            this.Tag = EnablementManager.Action.CollectForOutput;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            string selectedPath = string.Empty;

            // The target is captured before the dialog is shown, while focus is still where the
            // command was invoked.
            EnablementManager.CollectForOutputTarget target = EnablementManager.Instance.GetCollectForOutputTarget();

            System.Windows.Forms.DialogResult result = CollectForOutputDialog.ShowDialog(Program.TheMainFrame, ref selectedPath);
            if (System.Windows.Forms.DialogResult.OK == result)
            {
                if (EnablementManager.CollectForOutputTarget.Fonts == target)
                {
                    // For example, a chosen folder C:\Out becomes C:\Out joined with the
                    // CollectFolder resource name; the Document branch uses the chosen folder
                    // unchanged.
                    string subfolderPath = System.IO.Path.Combine(selectedPath, SuitcaseResources.CollectFolder);
                    UICoreManager.Instance.CollectFontsForOutput(subfolderPath);
                }
                else if (EnablementManager.CollectForOutputTarget.Document == target)
                {
                    TrackedDocumentDO document = SelectionManager.Instance.SelectedDocuments.FirstOrDefault();

                    // With no selected document, the command does nothing even after OK.
                    if (document != null)
                    {
                        UICoreManager.Instance.CollectDocFontsForOutput(document.ID, selectedPath, false);
                    }
                }
            }
        }

        #region Generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CollectForOutputMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
