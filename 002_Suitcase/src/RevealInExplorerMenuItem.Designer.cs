using System.Linq;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.BaseControls;

namespace Suitcase
{
    partial class RevealInExplorerMenuItem : BaseToolStripMenuItem
    {
        private AutoBroadcaster<GetIsInfoPaneVisibleEventArgs> GetIsFontInfoPaneShowingEvent = new AutoBroadcaster<GetIsInfoPaneVisibleEventArgs>();
        private AutoBroadcaster<GetFocusedControlEventArgs> GetFocusedPanelEvent = new AutoBroadcaster<GetFocusedControlEventArgs>();

        public RevealInExplorerMenuItem()
        {
            this.Tag = EnablementManager.Action.RevealInExplorer;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            GetFocusedControlEventArgs focusedControlArgs = new GetFocusedControlEventArgs();
            GetIsInfoPaneVisibleEventArgs infoPaneVisibleArgs = new GetIsInfoPaneVisibleEventArgs();
            GetFocusedPanelEvent.OnEvent(this, focusedControlArgs);
            GetIsFontInfoPaneShowingEvent.OnEvent(this, infoPaneVisibleArgs);
            switch (focusedControlArgs.FocusedControl)
            {
                case FocusedControlEnum.DocumentDetailsPane:
                    if ((infoPaneVisibleArgs.CurrentPanel == DetailsPanelType.DocFontUsage) && (SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Count > 0))
                    {
                        HandleMenuItemClick_Fonts();
                    }
                    else
                    {
                        HandleMenuItemClick_Docs();
                    }
                    break;
                case FocusedControlEnum.FontDetailsPane:
                    if ((infoPaneVisibleArgs.CurrentPanel == DetailsPanelType.FontInfoDocUsage) && (SelectionManager.Instance.SelectedDocuments.Count > 0))
                    {
                        HandleMenuItemClick_Docs();
                    }
                    else
                    {
                        HandleMenuItemClick_Fonts();
                    }
                    break;
                case FocusedControlEnum.FontPane:
                    if (ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Documents)
                    {
                        HandleMenuItemClick_Docs();
                    }
                    else
                    {
                        HandleMenuItemClick_Fonts();
                    }
                    break;
                case FocusedControlEnum.FontColumnViewPane:
                    HandleMenuItemClick_Fonts();
                    break;
                default:
                    HandleMenuItemClick_Fonts();
                    HandleMenuItemClick_Docs();
                    break;
            }
        }

        private void HandleMenuItemClick_Docs()
        {
            var docIds = SelectionManager.Instance.SelectedDocuments.Select(d => d.ID).ToList();

            if (docIds.Count > 0)
            {
                UICoreManager.Instance.RevealDocInExplorer(docIds.FirstOrDefault());
            }
        }

        private void HandleMenuItemClick_Fonts()
        {
            bool doAction = false;
            var fontIds = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Where(f => f.CanReveal).Select(f => f.ID).ToList();
            if (fontIds.Count > 10)
            {
                var buttons = new Win32.TaskDialogButton[]{
                    new Win32.TaskDialogButton((int)DialogResult.OK, SuitcaseResources.OK),
                    new Win32.TaskDialogButton((int)DialogResult.Cancel, SuitcaseResources.Cancel)};
                var pressed = Win32.TaskDialog.Show(Program.TheMainFrame, SuitcaseResources.ApplicationName, string.Format(SuitcaseResources.Warn_RevealFontsInExplorerFormat, fontIds.Count), string.Empty, buttons, Win32.TaskDialogIcon.Warning);
                if (pressed == DialogResult.OK)
                {
                    doAction = true;
                }
            }
            else
            {
                doAction = (fontIds.Count > 0);
            }
            if (doAction)
            {
                UICoreManager.Instance.RevealFontsInExplorer(fontIds);
            }
        }

        #region Designer assigned
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevealInExplorerMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
