using Quavavan.CoreServices;
using Suitcase.DataObjects;
using Suitcase.UICoreInterface;

namespace Suitcase.MainView
{
    partial class PrefsDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage generalPage;
        private System.Windows.Forms.TabPage pluginsPage;
        private System.Windows.Forms.CheckBox autoUpdateCheckBox;
        private System.Windows.Forms.Button restoreWarningsButton;
        private System.Windows.Forms.RadioButton addToVaultRadioButton;
        private System.Windows.Forms.RadioButton addInPlaceRadioButton;
        private System.Windows.Forms.RadioButton overrideRadioButton;
        private System.Windows.Forms.RadioButton dontOverrideRadioButton;
        private System.Windows.Forms.TextBox vaultPathTextBox;
        private System.Windows.Forms.Button newVaultButton;
        private System.Windows.Forms.Button selectVaultButton;
        private System.Windows.Forms.Button stopCoreButton;
        private System.Windows.Forms.Button okButton;
        private AttributesListView pluginListView;
        private System.Windows.Forms.ColumnHeader columnHeaderEnabled;
        private System.Windows.Forms.ColumnHeader columnHeaderApplication;
        private System.Windows.Forms.ColumnHeader columnHeaderVersion;
        private System.Windows.Forms.ColumnHeader columnHeaderLocation;
        private System.Windows.Forms.ComboBox pluginComboBox;
        private System.Windows.Forms.Label selectHostAppLabel;
        private System.Windows.Forms.Button updatePluginsButton;
        private System.Windows.Forms.Label updatePluginsMessage;
        private System.Windows.Forms.TableLayoutPanel updatePluginsTable;
        private System.Windows.Forms.GroupBox docFontTrackingGroupBox;
        private System.Windows.Forms.Label docTrackingLabel;
        private System.Windows.Forms.CheckBox enableDocTrackingCheckBox;
        private System.Windows.Forms.GroupBox vaultOptionsGroupBox;
        private System.Windows.Forms.TableLayoutPanel vaultOptionsTable;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && SetVaultLocationCompletedListener != null) SetVaultLocationCompletedListener.Unregister();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.TableLayoutPanel mainTable;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrefsDialog));
            this.tabs = new System.Windows.Forms.TabControl();
            this.generalPage = new System.Windows.Forms.TabPage();
            this.autoUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.restoreWarningsButton = new System.Windows.Forms.Button();
            this.addToVaultRadioButton = new System.Windows.Forms.RadioButton();
            this.addInPlaceRadioButton = new System.Windows.Forms.RadioButton();
            this.overrideRadioButton = new System.Windows.Forms.RadioButton();
            this.dontOverrideRadioButton = new System.Windows.Forms.RadioButton();
            this.vaultPathTextBox = new System.Windows.Forms.TextBox();
            this.newVaultButton = new System.Windows.Forms.Button();
            this.selectVaultButton = new System.Windows.Forms.Button();
            this.stopCoreButton = new System.Windows.Forms.Button();
            this.pluginsPage = new System.Windows.Forms.TabPage();
            this.docFontTrackingGroupBox = new System.Windows.Forms.GroupBox();
            this.enableDocTrackingCheckBox = new System.Windows.Forms.CheckBox();
            this.docTrackingLabel = new System.Windows.Forms.Label();
            this.updatePluginsTable = new System.Windows.Forms.TableLayoutPanel();
            this.updatePluginsButton = new System.Windows.Forms.Button();
            this.updatePluginsMessage = new System.Windows.Forms.Label();
            this.pluginListView = new AttributesListView();
            this.columnHeaderEnabled = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApplication = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVersion = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLocation = new System.Windows.Forms.ColumnHeader();
            this.pluginComboBox = new System.Windows.Forms.ComboBox();
            this.selectHostAppLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            mainTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel generalMainTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.GroupBox appOptionsGroupBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TableLayoutPanel appOptionsTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel restoreWarningsTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label restoreLabel = new System.Windows.Forms.Label();
            this.vaultOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.vaultOptionsTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.GroupBox activationOptionsGroupBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TableLayoutPanel activationOptionsTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label conflictLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox vaultLocationGroupBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TableLayoutPanel vaultLocationTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label fontVaultLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel vaultLocationButtonTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.GroupBox typeCoreGroupBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TableLayoutPanel typeCoreTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel okButtonTable = new System.Windows.Forms.TableLayoutPanel();
            mainTable.SuspendLayout();
            this.tabs.SuspendLayout();
            this.generalPage.SuspendLayout();
            generalMainTable.SuspendLayout();
            appOptionsGroupBox.SuspendLayout();
            appOptionsTable.SuspendLayout();
            restoreWarningsTable.SuspendLayout();
            this.vaultOptionsGroupBox.SuspendLayout();
            this.vaultOptionsTable.SuspendLayout();
            activationOptionsGroupBox.SuspendLayout();
            activationOptionsTable.SuspendLayout();
            vaultLocationGroupBox.SuspendLayout();
            vaultLocationTable.SuspendLayout();
            vaultLocationButtonTable.SuspendLayout();
            typeCoreGroupBox.SuspendLayout();
            typeCoreTable.SuspendLayout();
            this.pluginsPage.SuspendLayout();
            this.docFontTrackingGroupBox.SuspendLayout();
            this.updatePluginsTable.SuspendLayout();
            okButtonTable.SuspendLayout();
            this.SuspendLayout();
            //
            // mainTable
            //
            resources.ApplyResources(mainTable, "mainTable");
            mainTable.Controls.Add(this.tabs, 0, 0);
            mainTable.Controls.Add(okButtonTable, 0, 1);
            mainTable.Name = "mainTable";
            //
            // tabs
            //
            this.tabs.Controls.Add(this.generalPage);
            this.tabs.Controls.Add(this.pluginsPage);
            resources.ApplyResources(this.tabs, "tabs");
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabs_Selecting);
            //
            // generalPage
            //
            this.generalPage.Controls.Add(generalMainTable);
            resources.ApplyResources(this.generalPage, "generalPage");
            this.generalPage.Name = "generalPage";
            this.generalPage.UseVisualStyleBackColor = true;
            //
            // generalMainTable
            //
            resources.ApplyResources(generalMainTable, "generalMainTable");
            generalMainTable.Controls.Add(appOptionsGroupBox, 0, 0);
            generalMainTable.Controls.Add(this.vaultOptionsGroupBox, 0, 1);
            generalMainTable.Controls.Add(activationOptionsGroupBox, 0, 2);
            generalMainTable.Controls.Add(vaultLocationGroupBox, 0, 3);
            generalMainTable.Controls.Add(typeCoreGroupBox, 0, 4);
            generalMainTable.Name = "generalMainTable";
            //
            // appOptionsGroupBox
            //
            resources.ApplyResources(appOptionsGroupBox, "appOptionsGroupBox");
            appOptionsGroupBox.Controls.Add(appOptionsTable);
            appOptionsGroupBox.Name = "appOptionsGroupBox";
            appOptionsGroupBox.TabStop = false;
            //
            // appOptionsTable
            //
            resources.ApplyResources(appOptionsTable, "appOptionsTable");
            appOptionsTable.Controls.Add(this.autoUpdateCheckBox, 0, 0);
            appOptionsTable.Controls.Add(restoreWarningsTable, 0, 1);
            appOptionsTable.Name = "appOptionsTable";
            //
            // autoUpdateCheckBox
            //
            resources.ApplyResources(this.autoUpdateCheckBox, "autoUpdateCheckBox");
            this.autoUpdateCheckBox.Name = "autoUpdateCheckBox";
            this.autoUpdateCheckBox.UseVisualStyleBackColor = true;
            //
            // restoreWarningsTable
            //
            resources.ApplyResources(restoreWarningsTable, "restoreWarningsTable");
            restoreWarningsTable.Controls.Add(restoreLabel, 1, 0);
            restoreWarningsTable.Controls.Add(this.restoreWarningsButton, 0, 0);
            restoreWarningsTable.Name = "restoreWarningsTable";
            //
            // restoreLabel
            //
            resources.ApplyResources(restoreLabel, "restoreLabel");
            restoreLabel.Name = "restoreLabel";
            //
            // restoreWarningsButton
            //
            resources.ApplyResources(this.restoreWarningsButton, "restoreWarningsButton");
            this.restoreWarningsButton.Name = "restoreWarningsButton";
            this.restoreWarningsButton.UseVisualStyleBackColor = true;
            this.restoreWarningsButton.Click += new System.EventHandler(this.restoreWarningsButton_Click);
            //
            // vaultOptionsGroupBox
            //
            resources.ApplyResources(this.vaultOptionsGroupBox, "vaultOptionsGroupBox");
            this.vaultOptionsGroupBox.Controls.Add(this.vaultOptionsTable);
            this.vaultOptionsGroupBox.Name = "vaultOptionsGroupBox";
            this.vaultOptionsGroupBox.TabStop = false;
            //
            // vaultOptionsTable
            //
            resources.ApplyResources(this.vaultOptionsTable, "vaultOptionsTable");
            this.vaultOptionsTable.Controls.Add(this.addToVaultRadioButton, 0, 0);
            this.vaultOptionsTable.Controls.Add(this.addInPlaceRadioButton, 0, 1);
            this.vaultOptionsTable.Name = "vaultOptionsTable";
            //
            // addToVaultRadioButton
            //
            resources.ApplyResources(this.addToVaultRadioButton, "addToVaultRadioButton");
            this.addToVaultRadioButton.Name = "addToVaultRadioButton";
            this.addToVaultRadioButton.TabStop = true;
            this.addToVaultRadioButton.UseVisualStyleBackColor = true;
            //
            // addInPlaceRadioButton
            //
            resources.ApplyResources(this.addInPlaceRadioButton, "addInPlaceRadioButton");
            this.addInPlaceRadioButton.Name = "addInPlaceRadioButton";
            this.addInPlaceRadioButton.TabStop = true;
            this.addInPlaceRadioButton.UseVisualStyleBackColor = true;
            //
            // activationOptionsGroupBox
            //
            resources.ApplyResources(activationOptionsGroupBox, "activationOptionsGroupBox");
            activationOptionsGroupBox.Controls.Add(activationOptionsTable);
            activationOptionsGroupBox.Name = "activationOptionsGroupBox";
            activationOptionsGroupBox.TabStop = false;
            //
            // activationOptionsTable
            //
            resources.ApplyResources(activationOptionsTable, "activationOptionsTable");
            activationOptionsTable.Controls.Add(conflictLabel, 0, 0);
            activationOptionsTable.Controls.Add(this.overrideRadioButton, 0, 1);
            activationOptionsTable.Controls.Add(this.dontOverrideRadioButton, 0, 2);
            activationOptionsTable.Name = "activationOptionsTable";
            //
            // conflictLabel
            //
            resources.ApplyResources(conflictLabel, "conflictLabel");
            conflictLabel.Name = "conflictLabel";
            //
            // overrideRadioButton
            //
            resources.ApplyResources(this.overrideRadioButton, "overrideRadioButton");
            this.overrideRadioButton.Name = "overrideRadioButton";
            this.overrideRadioButton.TabStop = true;
            this.overrideRadioButton.UseVisualStyleBackColor = true;
            //
            // dontOverrideRadioButton
            //
            resources.ApplyResources(this.dontOverrideRadioButton, "dontOverrideRadioButton");
            this.dontOverrideRadioButton.Name = "dontOverrideRadioButton";
            this.dontOverrideRadioButton.TabStop = true;
            this.dontOverrideRadioButton.UseVisualStyleBackColor = true;
            //
            // vaultLocationGroupBox
            //
            resources.ApplyResources(vaultLocationGroupBox, "vaultLocationGroupBox");
            vaultLocationGroupBox.Controls.Add(vaultLocationTable);
            vaultLocationGroupBox.Name = "vaultLocationGroupBox";
            vaultLocationGroupBox.TabStop = false;
            //
            // vaultLocationTable
            //
            resources.ApplyResources(vaultLocationTable, "vaultLocationTable");
            vaultLocationTable.Controls.Add(fontVaultLabel, 0, 0);
            vaultLocationTable.Controls.Add(this.vaultPathTextBox, 0, 1);
            vaultLocationTable.Controls.Add(vaultLocationButtonTable, 0, 2);
            vaultLocationTable.Name = "vaultLocationTable";
            //
            // fontVaultLabel
            //
            resources.ApplyResources(fontVaultLabel, "fontVaultLabel");
            fontVaultLabel.Name = "fontVaultLabel";
            //
            // vaultPathTextBox
            //
            this.vaultPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.vaultPathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.vaultPathTextBox, "vaultPathTextBox");
            this.vaultPathTextBox.Name = "vaultPathTextBox";
            this.vaultPathTextBox.ReadOnly = true;
            //
            // vaultLocationButtonTable
            //
            resources.ApplyResources(vaultLocationButtonTable, "vaultLocationButtonTable");
            vaultLocationButtonTable.Controls.Add(this.newVaultButton, 0, 0);
            vaultLocationButtonTable.Controls.Add(this.selectVaultButton, 1, 0);
            vaultLocationButtonTable.Name = "vaultLocationButtonTable";
            //
            // newVaultButton
            //
            resources.ApplyResources(this.newVaultButton, "newVaultButton");
            this.newVaultButton.Name = "newVaultButton";
            this.newVaultButton.UseVisualStyleBackColor = true;
            this.newVaultButton.Click += new System.EventHandler(this.newVaultButton_Click);
            //
            // selectVaultButton
            //
            resources.ApplyResources(this.selectVaultButton, "selectVaultButton");
            this.selectVaultButton.Name = "selectVaultButton";
            this.selectVaultButton.UseVisualStyleBackColor = true;
            this.selectVaultButton.Click += new System.EventHandler(this.selectVaultButton_Click);
            //
            // typeCoreGroupBox
            //
            resources.ApplyResources(typeCoreGroupBox, "typeCoreGroupBox");
            typeCoreGroupBox.Controls.Add(typeCoreTable);
            typeCoreGroupBox.Name = "typeCoreGroupBox";
            typeCoreGroupBox.TabStop = false;
            //
            // typeCoreTable
            //
            resources.ApplyResources(typeCoreTable, "typeCoreTable");
            typeCoreTable.Controls.Add(this.stopCoreButton, 1, 0);
            typeCoreTable.Name = "typeCoreTable";
            //
            // stopCoreButton
            //
            resources.ApplyResources(this.stopCoreButton, "stopCoreButton");
            this.stopCoreButton.Name = "stopCoreButton";
            this.stopCoreButton.UseVisualStyleBackColor = true;
            this.stopCoreButton.Click += new System.EventHandler(this.stopCoreButton_Click);
            //
            // pluginsPage
            //
            this.pluginsPage.Controls.Add(this.docFontTrackingGroupBox);
            this.pluginsPage.Controls.Add(this.updatePluginsTable);
            this.pluginsPage.Controls.Add(this.pluginListView);
            this.pluginsPage.Controls.Add(this.pluginComboBox);
            this.pluginsPage.Controls.Add(this.selectHostAppLabel);
            resources.ApplyResources(this.pluginsPage, "pluginsPage");
            this.pluginsPage.Name = "pluginsPage";
            this.pluginsPage.UseVisualStyleBackColor = true;
            //
            // docFontTrackingGroupBox
            //
            this.docFontTrackingGroupBox.Controls.Add(this.enableDocTrackingCheckBox);
            this.docFontTrackingGroupBox.Controls.Add(this.docTrackingLabel);
            resources.ApplyResources(this.docFontTrackingGroupBox, "docFontTrackingGroupBox");
            this.docFontTrackingGroupBox.Name = "docFontTrackingGroupBox";
            this.docFontTrackingGroupBox.TabStop = false;
            //
            // enableDocTrackingCheckBox
            //
            resources.ApplyResources(this.enableDocTrackingCheckBox, "enableDocTrackingCheckBox");
            this.enableDocTrackingCheckBox.Name = "enableDocTrackingCheckBox";
            this.enableDocTrackingCheckBox.UseVisualStyleBackColor = true;
            //
            // docTrackingLabel
            //
            resources.ApplyResources(this.docTrackingLabel, "docTrackingLabel");
            this.docTrackingLabel.Name = "docTrackingLabel";
            //
            // updatePluginsTable
            //
            resources.ApplyResources(this.updatePluginsTable, "updatePluginsTable");
            this.updatePluginsTable.Controls.Add(this.updatePluginsButton, 0, 0);
            this.updatePluginsTable.Controls.Add(this.updatePluginsMessage, 1, 0);
            this.updatePluginsTable.Name = "updatePluginsTable";
            //
            // updatePluginsButton
            //
            resources.ApplyResources(this.updatePluginsButton, "updatePluginsButton");
            this.updatePluginsButton.Name = "updatePluginsButton";
            this.updatePluginsButton.UseVisualStyleBackColor = true;
            this.updatePluginsButton.Click += new System.EventHandler(this.updatePluginsButton_Click);
            //
            // updatePluginsMessage
            //
            resources.ApplyResources(this.updatePluginsMessage, "updatePluginsMessage");
            this.updatePluginsMessage.Name = "updatePluginsMessage";
            //
            // pluginListView
            //
            this.pluginListView.AllowColumnReorder = true;
            this.pluginListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeaderEnabled,
                this.columnHeaderApplication,
                this.columnHeaderVersion,
                this.columnHeaderLocation});
            this.pluginListView.FullRowSelect = true;
            this.pluginListView.LabelEdit = true;
            resources.ApplyResources(this.pluginListView, "pluginListView");
            this.pluginListView.LowerCaseEditBox = false;
            this.pluginListView.Name = "pluginListView";
            this.pluginListView.UseCompatibleStateImageBehavior = false;
            this.pluginListView.View = System.Windows.Forms.View.Details;
            this.pluginListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listViewPlugins_ColumnWidthChanged);
            this.pluginListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listViewPlugins_ColumnWidthChanging);
            //
            // columnHeaderEnabled
            //
            resources.ApplyResources(this.columnHeaderEnabled, "columnHeaderEnabled");
            //
            // columnHeaderApplication
            //
            resources.ApplyResources(this.columnHeaderApplication, "columnHeaderApplication");
            //
            // columnHeaderVersion
            //
            resources.ApplyResources(this.columnHeaderVersion, "columnHeaderVersion");
            //
            // columnHeaderLocation
            //
            resources.ApplyResources(this.columnHeaderLocation, "columnHeaderLocation");
            //
            // pluginComboBox
            //
            resources.ApplyResources(this.pluginComboBox, "pluginComboBox");
            this.pluginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pluginComboBox.FormattingEnabled = true;
            this.pluginComboBox.Name = "pluginComboBox";
            this.pluginComboBox.SelectedIndexChanged += new System.EventHandler(this.pluginComboBox_SelectedIndexChanged);
            //
            // selectHostAppLabel
            //
            resources.ApplyResources(this.selectHostAppLabel, "selectHostAppLabel");
            this.selectHostAppLabel.Name = "selectHostAppLabel";
            //
            // okButtonTable
            //
            resources.ApplyResources(okButtonTable, "okButtonTable");
            okButtonTable.Controls.Add(this.okButton, 1, 0);
            okButtonTable.Name = "okButtonTable";
            //
            // okButton
            //
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // PrefsDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(mainTable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrefsDialog";
            mainTable.ResumeLayout(false);
            mainTable.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            generalMainTable.ResumeLayout(false);
            generalMainTable.PerformLayout();
            appOptionsGroupBox.ResumeLayout(false);
            appOptionsGroupBox.PerformLayout();
            appOptionsTable.ResumeLayout(false);
            appOptionsTable.PerformLayout();
            restoreWarningsTable.ResumeLayout(false);
            restoreWarningsTable.PerformLayout();
            this.vaultOptionsGroupBox.ResumeLayout(false);
            this.vaultOptionsGroupBox.PerformLayout();
            this.vaultOptionsTable.ResumeLayout(false);
            this.vaultOptionsTable.PerformLayout();
            activationOptionsGroupBox.ResumeLayout(false);
            activationOptionsGroupBox.PerformLayout();
            activationOptionsTable.ResumeLayout(false);
            activationOptionsTable.PerformLayout();
            vaultLocationGroupBox.ResumeLayout(false);
            vaultLocationGroupBox.PerformLayout();
            vaultLocationTable.ResumeLayout(false);
            vaultLocationTable.PerformLayout();
            vaultLocationButtonTable.ResumeLayout(false);
            vaultLocationButtonTable.PerformLayout();
            typeCoreGroupBox.ResumeLayout(false);
            typeCoreGroupBox.PerformLayout();
            typeCoreTable.ResumeLayout(false);
            typeCoreTable.PerformLayout();
            this.pluginsPage.ResumeLayout(false);
            this.pluginsPage.PerformLayout();
            this.docFontTrackingGroupBox.ResumeLayout(false);
            this.docFontTrackingGroupBox.PerformLayout();
            this.updatePluginsTable.ResumeLayout(false);
            this.updatePluginsTable.PerformLayout();
            okButtonTable.ResumeLayout(false);
            okButtonTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
