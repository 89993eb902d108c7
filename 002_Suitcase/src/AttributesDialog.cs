/*
 * Shows the classifications, foundries, styles and tags of a set of fonts in a modal dialog with
 * four tabs, and turns clicks, renames and button presses into UICoreManager calls. Each row has a
 * checkbox whose state is all, mixed or none across those fonts. SetData rebuilds all four lists
 * from a GetAttributesResponseDO and keeps the active list's selection by attribute id. A checkbox
 * finds its attribute through its row index in the active tab's list, so the selected tab decides
 * which list, attribute type string and message every handler uses. On the foundries and
 * classifications tabs, checking one row unchecks the others, and a click does not clear the
 * checked row. Rename results arrive through two listeners that are unregistered when the dialog
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.Utils;

namespace Suitcase
{
	public class AttributesDialog : SuitcaseModalDialog
	{
		/// <summary>
		/// Maps the tab tag strings to values: Unknown (-1) stands for any other string, and the
		/// rest run from 0 to 3 in tab order.
		/// </summary>
		private enum AttributesType
		{
			Unknown = -1, Classifications, Foundries, Styles, Tags
		}

		/// <summary>
		/// Static, so every instance shares it: the constructor opens each new dialog on the tab
		/// the previous one last showed.
		/// </summary>
		private static int LastSelectedTabIdx;

		/// <summary>
		/// Font count from the last SetData call, and 0 until then. It picks the singular or plural
		/// message and enables Add and Remove.
		/// </summary>
		private int numFonts = 0;
		/// <summary>
		/// Ids of the attributes that were selected in the active list before a rebuild. They are
		/// kept by id because refilling a list replaces all of its items.
		/// </summary>
		private List<int> selectedAttributes = new List<int>();

		/// <summary>
		/// The request for the fonts and containers the dialog is opened for, read while the main
		/// window still has the focus; a reload sends it again.
		/// </summary>
		private Action getAttributes = MenuAndToolbarUtils.GetAttributesOfSelection ();

		// used to ignore checkbox change events while checkboxes are in a transition state (unchecked -> indeterminate, indeterminate -> unchecked)
		private bool ignoreCheckStateChanged = false;

		/// <summary>
		/// Both listeners are created in the constructor and unregistered in
		/// AttributesDialog_Disposed.
		/// </summary>
		private AutoListener<RenameAttributeEventArgs> RenameAttributeListener;
		private AutoListener<RenameAttributeFailedEventArgs> RenameAttributeFailedListener;

		public AttributesDialog ()
		{
			// Must run first, because all the wiring below uses the controls it creates.
			InitializeComponent ();

			// Connect up CanEditSubItem events
			classificationsListView.CanEditSubItem += new CanEditSubItemEventHandler (listViewAttributes_CanEditSubItem);
			foundriesListView.CanEditSubItem += new CanEditSubItemEventHandler (listViewAttributes_CanEditSubItem);
			stylesListView.CanEditSubItem += new CanEditSubItemEventHandler (listViewAttributes_CanEditSubItem);
			tagsListView.CanEditSubItem += new CanEditSubItemEventHandler (listViewAttributes_CanEditSubItem);

			// Connect up SubItemEndEditing events
			classificationsListView.SubItemEndEditing += new SubItemEndEditingEventHandler (listViewAttributes_SubItemEndEditing);
			foundriesListView.SubItemEndEditing += new SubItemEndEditingEventHandler (listViewAttributes_SubItemEndEditing);
			stylesListView.SubItemEndEditing += new SubItemEndEditingEventHandler (listViewAttributes_SubItemEndEditing);
			tagsListView.SubItemEndEditing += new SubItemEndEditingEventHandler (listViewAttributes_SubItemEndEditing);

			// Set the tags for each tab/control so we'll know what kind of attribute it's referring to
			classificationsPage.Tag = "classifications";
			// These strings are what GetActiveAttributeType returns and what is sent to
			// UICoreManager as the attribute type. They match the cases in
			// GetAttributeTypeFromString.
			classificationsListView.Tag = "classifications";
			foundriesPage.Tag = "foundries";
			foundriesListView.Tag = "foundries";
			stylesPage.Tag = "styles";
			stylesListView.Tag = "styles";
			tagsPage.Tag = "tags";
			tagsListView.Tag = "tags";

			// Register auto listeners
			Disposed += new EventHandler (AttributesDialog_Disposed);
			RenameAttributeListener = new AutoListener<RenameAttributeEventArgs> (OnRenameAttributeEvent);
			RenameAttributeFailedListener = new AutoListener<RenameAttributeFailedEventArgs> (OnRenameAttributeFailedEvent);
			
			// Set after InitializeComponent has hooked SelectedIndexChanged, so a different index
			// here also refreshes the message and writes the same index back.
			tabControl.SelectedIndex = LastSelectedTabIdx;
		}

		private void AttributesDialog_Disposed (object sender, EventArgs e)
		{
			RenameAttributeListener.Unregister ();
			RenameAttributeFailedListener.Unregister ();
		}

		/// <summary>
		/// Saves the selection first and restores it last, because refilling the lists clears their
		/// items and the selection with them. numFonts is set before the lists are filled because
		/// SetAttributeList ends by writing the message, which reads it.
		/// </summary>
		public void SetData (GetAttributesResponseDO data)
		{
			SaveSelection ();
			
			numFonts = data.NumFontIDs;

			SetAttributeList (data.Classifications, ref classificationsListView);
			SetAttributeList (data.Foundries, ref foundriesListView);
			SetAttributeList (data.Styles, ref stylesListView);
			SetAttributeList (data.Tags, ref tagsListView);

			// if there are any fonts, enable the add and remove buttons
			addButton.Enabled = (numFonts > 0);
			removeButton.Enabled = (numFonts > 0);

			RestoreSelection ();
		}

		/// <summary>
		/// AutoCheck is off so that a click does not cycle through all three states.
		/// CheckBox_MouseUp picks the next state and CheckBox_CheckStateChanged acts on it. The tag
		/// carries the row index.
		/// </summary>
		private CheckBox CreateAttributesCheckBox (object tag, CheckState checkState)
		{
			var checkBox = new CheckBox () {
				Padding = new Padding(4, 1, 0, 1),
				Enabled = true,
				AutoCheck = false,
				CheckState = checkState,
				Tag = tag
			};

			checkBox.CheckStateChanged += new EventHandler (CheckBox_CheckStateChanged);
			checkBox.MouseUp += new MouseEventHandler (CheckBox_MouseUp);

			return checkBox;
		}

		/// <summary>
		/// Clears and refills one list. Each attribute becomes a row whose Tag is the attribute and
		/// whose text is its name, with an empty second cell that holds an embedded checkbox. Rows
		/// are numbered from 0 as they are added, so the checkbox tag, the embedded cell row and
		/// the Items index all agree.
		/// </summary>
		private void SetAttributeList (IList<GetAttributesResponseDO.Attribute> attributes, ref AttributesListView attributeListView)
		{
			SuspendLayout ();
			attributeListView.BeginUpdate ();
			var row = 0;

			// Removes both the rows and the embedded checkboxes, so the new row numbers line up
			// from 0 again.
			attributeListView.Items.Clear ();
			attributeListView.RemoveAllEmbeddedControls ();

			foreach (var attribute in attributes) {
				var attributeItem = new ListViewItem ();
				var attributeCheckBox = CreateAttributesCheckBox (row, GetCheckStateFromString (attribute.state)); 
				attributeItem.Tag = attribute;
				attributeItem.Name = attribute.name;
				attributeItem.Text = attribute.name;
				// Copies the item's current font family and size, changing only the style: bold
				// for a locked attribute.
				attributeItem.Font = new Font (attributeItem.Font.FontFamily.Name, attributeItem.Font.Size, attribute.isLocked ? FontStyle.Bold : attributeItem.Font.Style);
				attributeItem.SubItems.Add ("");
				attributeItem = attributeListView.Items.Add (attributeItem);
				attributeListView.AddEmbeddedControl (attributeCheckBox, 1, row++);
			}
			
			// Sizes the checkbox column to its content and shows it to the left of the name
			// column.
			attributeListView.Columns [1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
			attributeListView.Columns [1].DisplayIndex = 0;
			attributeListView.EndUpdate ();
			ResumeLayout ();

			SetMessageLabel ();
		}

		/// <summary>
		/// Any count other than one takes the plural format with the count filled in: 0 fonts and 3
		/// fonts both use the plural text, and 1 font uses the singular text.
		/// </summary>
		private string GetMessageLabelText (string singularMessage, string pluralMessageFormat)
		{
			if (numFonts != 1) {
				return String.Format(pluralMessageFormat, numFonts);
			} else {
				return singularMessage;
			}
		}

		/// <summary>
		/// Leaves the label as it was when none of the four tabs is selected.
		/// </summary>
		private void SetMessageLabel ()
		{
			if (tabControl.SelectedTab == classificationsPage) {
				messageLabel.Text = GetMessageLabelText (SuitcaseResources.EditClassificationsMessageSingular, SuitcaseResources.EditClassificationsMessage);
			
			} else if (tabControl.SelectedTab == foundriesPage) {
				messageLabel.Text = GetMessageLabelText (SuitcaseResources.EditFoundriesMessageSingular, SuitcaseResources.EditFoundriesMessage);
			
			} else if (tabControl.SelectedTab == stylesPage) { 
				messageLabel.Text = GetMessageLabelText (SuitcaseResources.EditStylesMessageSingular, SuitcaseResources.EditStylesMessage);
			
			} else if (tabControl.SelectedTab == tagsPage) { 
				messageLabel.Text = GetMessageLabelText (SuitcaseResources.EditTagsMessageSingular, SuitcaseResources.EditTagsMessage);
			} 
		}

		/// <summary>
		/// Any string other than all, mixed or none, null included, gives Unchecked.
		/// </summary>
		private CheckState GetCheckStateFromString (string checkState)
		{
			CheckState state = CheckState.Unchecked;

			switch (checkState) {
			case "all":
				state = CheckState.Checked;
				break;
			case "mixed":
				state = CheckState.Indeterminate;
				break;
			case "none":
				state = CheckState.Unchecked;
				break;
			}

			return state;
		}

		/// <summary>
		/// Inverse of GetCheckStateFromString; its result is written back into the attribute's
		/// state.
		/// </summary>
		private string GetStateStringFromCheckState (CheckState checkState)
		{
			string state = "none"; 

			switch (checkState) {
			case CheckState.Checked:
				state = "all";
				break;
			case CheckState.Indeterminate:
				state = "mixed";
				break;
			case CheckState.Unchecked:
				state = "none";
				break;
			}

			return state;
		}

		/// <summary>
		/// Does the toggling that AutoCheck would do. Checked becomes Unchecked, and both Unchecked
		/// and Indeterminate become Checked, so a click never leads back to the mixed state.
		/// </summary>
		private void CheckBox_MouseUp (object sender, MouseEventArgs e)
		{
			var checkBox = sender as CheckBox;

			if (checkBox != null) {
				if (checkBox.CheckState == CheckState.Checked) {
					checkBox.CheckState = CheckState.Unchecked;
				} else {
					checkBox.CheckState = CheckState.Checked;
				}
			}
		}

		/// <summary>
		/// Compares the new box state with the state stored in the attribute, stores the new state,
		/// then sends the request that matches the change. The checkbox tag indexes the active
		/// list, so the box is taken to belong to the visible tab.
		/// </summary>
		private void CheckBox_CheckStateChanged (object sender, EventArgs e)
		{
			var checkBox = sender as CheckBox;

			// ignoreCheckStateChanged is raised while this handler unchecks the other boxes, so
			// that those changes do not each run this logic and send requests of their own.
			if (checkBox != null && !ignoreCheckStateChanged) {
				var index = (int)checkBox.Tag;
				var activeList = GetActiveList ();
				var attribute = activeList.Items[index].Tag as GetAttributesResponseDO.Attribute;
				var previousState = GetCheckStateFromString (attribute.state);
				var attributeType = GetActiveAttributeType ();

				attribute.state = GetStateStringFromCheckState (checkBox.CheckState);

				// A previous state of Unchecked or Indeterminate means the box has just become
				// Checked, because MouseUp moves only to Checked from those states.
				switch (previousState) {
				case CheckState.Unchecked:
				case CheckState.Indeterminate:
					// Foundries and classifications keep one checked attribute. The other boxes
					// and their stored states are cleared first, then AssignAttribute is sent. On
					// the styles and tags tabs the attribute is added with AddAttributeToFonts.
					if (tabControl.SelectedTab == foundriesPage || tabControl.SelectedTab == classificationsPage) {
						ignoreCheckStateChanged = true;

						for (var i = 0; i < activeList.Items.Count; i++) {
							if (index != i) {
								var control = activeList.GetEmbeddedControl (1, i) as CheckBox;

								if (control.CheckState != CheckState.Unchecked) {
									var otherAttribute = activeList.Items[i].Tag as GetAttributesResponseDO.Attribute;
									control.CheckState = CheckState.Unchecked;
									otherAttribute.state = GetStateStringFromCheckState (CheckState.Unchecked);
								}
							}
						}

						ignoreCheckStateChanged = false;

						UICoreManager.Instance.AssignAttribute (attribute.id, attributeType);
					} else {
						UICoreManager.Instance.AddAttributeToFonts (attribute.id, attributeType);
					}

					break;

				// The box is now unchecked. Styles and tags send a removal. On the foundries and
				// classifications tabs the box and the stored state are set back, so the checked
				// attribute stays checked.
				case CheckState.Checked:
					if (tabControl.SelectedTab != foundriesPage && tabControl.SelectedTab != classificationsPage) {
						UICoreManager.Instance.RemoveAttributeFromFonts (attribute.id, attributeType);
					} else {
						checkBox.CheckState = previousState;
						attribute.state = GetStateStringFromCheckState (previousState);
					}

					break;
				}
			}
		}

		/// <summary>
		/// The type sent is the active tab's tag string, for example "styles" on the styles tab.
		/// </summary>
		private void addButton_Click (object sender, EventArgs e)
		{
			UICoreManager.Instance.AddAttribute (GetActiveAttributeType ());
		}

		private void removeButton_Click (object sender, EventArgs e)
		{
			// The active list removes its selected rows itself.
			GetActiveList ().DeleteSelectedItems ();
		}

		/// <summary>
		/// Rows for locked attributes, which are shown in bold, cannot be edited; every other row
		/// can.
		/// </summary>
		private bool listViewAttributes_CanEditSubItem (object sender, SubItemEventArgs e)
		{
			var canEdit = true;
			var tag = e.Item.Tag as GetAttributesResponseDO.Attribute;

			if (tag.isLocked) {
				canEdit = false;
			}

			return canEdit;
		}

		private void listViewAttributes_SubItemEndEditing (object sender, SubItemEndEditingEventArgs e)
		{
			// Acts only on an edit of sub item 1 that was not cancelled. It sends a rename only
			// when the text differs from the stored name, so confirming an unchanged name makes no
			// request.
			if (e.SubItem == 1 && !e.Cancel) {
				var attribute = e.Item.Tag as GetAttributesResponseDO.Attribute;

				if (attribute.name != e.DisplayText) {
					UICoreManager.Instance.RenameAttribute (attribute.id, GetActiveAttributeType (), e.DisplayText);
				}
			}
		}

		/// <summary>
		/// Returns the selected tab's tag string set in the constructor, or an empty string when no
		/// tab is selected.
		/// </summary>
		private string GetActiveAttributeType ()
		{
			var selectedTab = tabControl.SelectedTab;
			var attributeType = string.Empty;

			if (selectedTab != null) {
				attributeType = selectedTab.Tag as string;
			}

			return attributeType;
		}

		/// <summary>
		/// Returns null when none of the four tabs is selected.
		/// </summary>
		private AttributesListView GetActiveList ()
		{
			AttributesListView attributesListView = null;

			if (tabControl.SelectedTab == classificationsPage) {
				attributesListView = classificationsListView;
			} else if (tabControl.SelectedTab == foundriesPage) {
				attributesListView = foundriesListView;
			} else if (tabControl.SelectedTab == stylesPage) {
				attributesListView = stylesListView;
			} else if (tabControl.SelectedTab == tagsPage) {
				attributesListView = tagsListView;
			}

			return attributesListView;
		}

		AttributesType GetAttributeTypeFromString (string attributesTypeName)
		{
			AttributesType attributesType = AttributesType.Unknown;
			
			switch (attributesTypeName) {
			case "classifications":
				attributesType = AttributesType.Classifications;
				break;
			case "foundries":
				attributesType = AttributesType.Foundries;
				break;
			case "styles":
				attributesType = AttributesType.Styles;
				break;
			case "tags":
				attributesType = AttributesType.Tags;
				break;
			}
			
			return attributesType;
		}

		/// <summary>
		/// Selects the renamed attribute's row in the active list, scrolls to it and opens the
		/// in-place editor on it. When the id is not in that list (-1), nothing changes.
		/// </summary>
		private void OnRenameAttributeEvent (object sender, RenameAttributeEventArgs eventArgs)
		{
			GetAttributeTypeFromString (eventArgs.Data.AttributeType);

			int attributeRowNumber = RowNumberForAttributeID (eventArgs.Data.AttributeID);
			AttributesListView activeList = GetActiveList ();

			if (attributeRowNumber > -1) {
				activeList.SelectedIndices.Clear ();
				activeList.SelectedIndices.Add (attributeRowNumber);
				activeList.EnsureVisible (attributeRowNumber);
				activeList.Items[attributeRowNumber].BeginEdit ();
			}
		}
		
		private void OnRenameAttributeFailedEvent (object sender, RenameAttributeFailedEventArgs eventArgs)
		{
			MessageBox.Show (this, SuitcaseResources.Error_DuplicateAttributeName, SuitcaseResources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Reloads the attributes of the same fonts, which refreshes the lists through SetData
			// and drops the rejected name.
			getAttributes ();
		}
		
		/// <summary>
		/// Searches the active list's rows in order and returns the index of the first row whose
		/// attribute has this id, or -1.
		/// </summary>
		private int RowNumberForAttributeID (int attributeID)
		{
			AttributesListView activeList = GetActiveList ();

			for (int i = 0; i < activeList.Items.Count; i++) {					
				if ((activeList.Items[i].Tag as GetAttributesResponseDO.Attribute).id == attributeID) {
					return i;
				}
			}
			
			return -1;
		}

		/// <summary>
		/// Reads only the active list, so selections on the other tabs are not kept across SetData.
		/// </summary>
		private void SaveSelection ()
		{
			AttributesListView activeList = GetActiveList ();
			
			selectedAttributes = new List<int> ();
			
			foreach (ListViewItem item in activeList.SelectedItems) {
				GetAttributesResponseDO.Attribute attribute = item.Tag as GetAttributesResponseDO.Attribute;
				
				selectedAttributes.Add (attribute.id);
			}
		}
		
		/// <summary>
		/// Skips ids that are no longer present. Each restored row is scrolled into view in turn,
		/// so the last one found ends up visible. Finally the list gets the focus.
		/// </summary>
		private void RestoreSelection ()
		{
			AttributesListView activeList = GetActiveList ();
			
			foreach (int attributeID in selectedAttributes) {
				int rowNumber = RowNumberForAttributeID (attributeID);
				
				if (rowNumber != -1) {
					activeList.Items[rowNumber].Selected = true;
					activeList.EnsureVisible (rowNumber);
				}
			}
			
			activeList.Select ();
		}

		private void doneButton_Click (object sender, EventArgs e)
		{
			Close ();
		}

		/// <summary>
		/// Stores the index in the static field so that the next dialog reopens on this tab.
		/// </summary>
		private void tabControl_SelectedIndexChanged (object sender, EventArgs e)
		{
			SetMessageLabel ();
			LastSelectedTabIdx = tabControl.SelectedIndex;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose ();
			}
			
			base.Dispose (disposing);
		}

		/// <summary>
		/// Lays out three rows in mainTableLayout: the message label, the tab control and the
		/// button row. Each tab holds one two-column AttributesListView. Text, sizes and positions
		/// come from resources keyed by each control's name.
		/// </summary>
		private void InitializeComponent ()
		{
			var mainTableLayout = new DoubleBufferedTableLayoutPanel ();
			var resources = new ComponentResourceManager (typeof (AttributesDialog));
			var columnHeader1 = new ColumnHeader ();
			var columnHeader2 = new ColumnHeader ();
			var columnHeader3 = new ColumnHeader ();
			var columnHeader4 = new ColumnHeader ();
			var columnHeader5 = new ColumnHeader ();
			var columnHeader6 = new ColumnHeader ();
			var columnHeader7 = new ColumnHeader ();
			var columnHeader8 = new ColumnHeader ();

			tabControl = new TabControl ();
			classificationsPage = new TabPage ();
			classificationsListView = new AttributesListView ();
			foundriesPage = new TabPage ();
			foundriesListView = new AttributesListView ();
			stylesPage = new TabPage ();
			stylesListView = new AttributesListView ();
			tagsPage = new TabPage ();
			tagsListView = new AttributesListView ();
			tableLayoutPanel1 = new TableLayoutPanel ();
			addButton = new Button ();
			removeButton = new Button ();
			doneButton = new Button ();
			messageLabel = new Label ();
			mainTableLayout.SuspendLayout ();
			tabControl.SuspendLayout ();
			classificationsPage.SuspendLayout ();
			foundriesPage.SuspendLayout ();
			stylesPage.SuspendLayout ();
			tagsPage.SuspendLayout ();
			tableLayoutPanel1.SuspendLayout ();
			SuspendLayout ();

			resources.ApplyResources (mainTableLayout, "mainTableLayout");
			mainTableLayout.Controls.Add (tabControl, 0, 1);
			mainTableLayout.Controls.Add (tableLayoutPanel1, 0, 2);
			mainTableLayout.Controls.Add (messageLabel, 0, 0);
			mainTableLayout.Name = "mainTableLayout";

			tabControl.Controls.Add (classificationsPage);
			tabControl.Controls.Add (foundriesPage);
			tabControl.Controls.Add (stylesPage);
			tabControl.Controls.Add (tagsPage);
			resources.ApplyResources (tabControl, "tabControl");
			tabControl.Name = "tabControl";
			// The constructor replaces this with LastSelectedTabIdx.
			tabControl.SelectedIndex = 0;
			tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;

			classificationsPage.Controls.Add (classificationsListView);
			resources.ApplyResources (classificationsPage, "classificationsPage");
			classificationsPage.Name = "classificationsPage";
			classificationsPage.UseVisualStyleBackColor = true;

			classificationsListView.AllowColumnReorder = true;
			classificationsListView.BorderStyle = BorderStyle.None;
			classificationsListView.Columns.AddRange (new [] {
				    	columnHeader1, columnHeader2
				    });
			resources.ApplyResources (classificationsListView, "classificationsListView");
			classificationsListView.FullRowSelect = true;
			classificationsListView.HeaderStyle = ColumnHeaderStyle.None;
			classificationsListView.HideSelection = false;
			// Turns on in-place editing of row names, which ends in
			// listViewAttributes_SubItemEndEditing.
			classificationsListView.LabelEdit = true;
			classificationsListView.LowerCaseEditBox = false;
			classificationsListView.Name = "classificationsListView";
			classificationsListView.UseCompatibleStateImageBehavior = false;
			classificationsListView.View = View.Details;

			resources.ApplyResources (columnHeader2, "columnHeader2");

			foundriesPage.Controls.Add (foundriesListView);
			resources.ApplyResources (foundriesPage, "foundriesPage");
			foundriesPage.Name = "foundriesPage";
			foundriesPage.UseVisualStyleBackColor = true;

			foundriesListView.AllowColumnReorder = true;
			foundriesListView.BorderStyle = BorderStyle.None;
			foundriesListView.Columns.AddRange (new [] {
				    	columnHeader3, columnHeader4
				    });
			resources.ApplyResources (foundriesListView, "foundriesListView");
			foundriesListView.FullRowSelect = true;
			foundriesListView.HeaderStyle = ColumnHeaderStyle.None;
			foundriesListView.HideSelection = false;
			foundriesListView.LabelEdit = true;
			foundriesListView.LowerCaseEditBox = false;
			foundriesListView.Name = "foundriesListView";
			foundriesListView.UseCompatibleStateImageBehavior = false;
			foundriesListView.View = View.Details;

			resources.ApplyResources (columnHeader4, "columnHeader4");

			stylesPage.Controls.Add (stylesListView);
			resources.ApplyResources (stylesPage, "stylesPage");
			stylesPage.Name = "stylesPage";
			stylesPage.UseVisualStyleBackColor = true;

			stylesListView.AllowColumnReorder = true;
			stylesListView.BorderStyle = BorderStyle.None;
			stylesListView.Columns.AddRange (new [] {
				    	columnHeader5, columnHeader6
				    });
			resources.ApplyResources (stylesListView, "stylesListView");
			stylesListView.FullRowSelect = true;
			stylesListView.HeaderStyle = ColumnHeaderStyle.None;
			stylesListView.HideSelection = false;
			stylesListView.LabelEdit = true;
			stylesListView.LowerCaseEditBox = false;
			stylesListView.Name = "stylesListView";
			stylesListView.UseCompatibleStateImageBehavior = false;
			stylesListView.View = View.Details;

			resources.ApplyResources (columnHeader6, "columnHeader6");

			tagsPage.Controls.Add (tagsListView);
			resources.ApplyResources (tagsPage, "tagsPage");
			tagsPage.Name = "tagsPage";
			tagsPage.UseVisualStyleBackColor = true;

			tagsListView.AllowColumnReorder = true;
			tagsListView.BorderStyle = BorderStyle.None;
			tagsListView.Columns.AddRange (new [] {
				    	columnHeader7, columnHeader8
				    });
			resources.ApplyResources (tagsListView, "tagsListView");
			tagsListView.FullRowSelect = true;
			tagsListView.HeaderStyle = ColumnHeaderStyle.None;
			tagsListView.HideSelection = false;
			tagsListView.LabelEdit = true;
			tagsListView.LowerCaseEditBox = false;
			tagsListView.Name = "tagsListView";
			tagsListView.UseCompatibleStateImageBehavior = false;
			tagsListView.View = View.Details;

			resources.ApplyResources (columnHeader8, "columnHeader8");

			resources.ApplyResources (tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add (addButton, 0, 0);
			tableLayoutPanel1.Controls.Add (removeButton, 1, 0);
			// No control is placed in column 2, so Done stands apart from Add and Remove.
			tableLayoutPanel1.Controls.Add (doneButton, 3, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";

			addButton.BackColor = SystemColors.ButtonFace;
			addButton.FlatAppearance.BorderColor = Color.LightGray;
			addButton.FlatAppearance.MouseOverBackColor = Color.White;
			resources.ApplyResources (addButton, "addButton");
			addButton.Name = "addButton";
			addButton.UseVisualStyleBackColor = false;
			addButton.Click += addButton_Click;

			removeButton.BackColor = SystemColors.ButtonFace;
			removeButton.FlatAppearance.BorderColor = Color.LightGray;
			removeButton.FlatAppearance.MouseOverBackColor = Color.White;
			resources.ApplyResources (removeButton, "removeButton");
			removeButton.Name = "removeButton";
			removeButton.UseVisualStyleBackColor = false;
			removeButton.Click += removeButton_Click;

			doneButton.BackColor = SystemColors.ButtonFace;
			// Closing the dialog with this button leaves DialogResult set to OK.
			doneButton.DialogResult = DialogResult.OK;
			doneButton.FlatAppearance.BorderColor = Color.LightGray;
			doneButton.FlatAppearance.MouseOverBackColor = Color.White;
			resources.ApplyResources (doneButton, "doneButton");
			doneButton.Name = "doneButton";
			doneButton.UseVisualStyleBackColor = false;
			doneButton.Click += doneButton_Click;

			resources.ApplyResources (messageLabel, "messageLabel");
			messageLabel.Name = "messageLabel";
			resources.ApplyResources (this, "$this");
			BackColor = Color.FromArgb (226, 226, 226);
			Controls.Add (mainTableLayout);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AttributesDialog";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			mainTableLayout.ResumeLayout (false);
			mainTableLayout.PerformLayout ();
			tabControl.ResumeLayout (false);
			classificationsPage.ResumeLayout (false);
			foundriesPage.ResumeLayout (false);
			stylesPage.ResumeLayout (false);
			tagsPage.ResumeLayout (false);
			tableLayoutPanel1.ResumeLayout (false);
			ResumeLayout (false);
		}

		TabControl tabControl;
		TabPage classificationsPage;
		TabPage foundriesPage;
		TableLayoutPanel tableLayoutPanel1;
		TabPage stylesPage;
		TabPage tagsPage;
		Button addButton;
		Button removeButton;
		Button doneButton;
		AttributesListView classificationsListView;
		AttributesListView foundriesListView;
		AttributesListView stylesListView;
		AttributesListView tagsListView;
		Label messageLabel;

		private IContainer components = null;
	}
}
