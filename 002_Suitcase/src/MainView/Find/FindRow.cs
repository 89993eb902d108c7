/*
 * Implements one criterion row of an advanced font search: a target drop list, an operator drop
 * list and a value control that is swapped into the middle column. Choosing a target rebuilds the
 * operators and value items. Choosing an operator then decides which value control, if any, the
 * row shows. SetQueryTerm loads a saved query term into the row, and GetQueryTarget,
 * GetQueryOperator and GetQueryValue read it back out, with some targets carrying their choice in
 * the operator list. Tag, foundry, classification, style and family names sit in static lists
 * shared by every row and are refreshed by two event listeners. Edits raise OnCriteriaValueChanged
 * only when the target, operator and value triple actually differs from the last one reported.
 */
namespace Suitcase.MainView.Find
{
	using Suitcase.BaseControls;
	using Suitcase.DataObjects;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	public class FindRow : UserControl
	{
		/// <summary>
		/// Layout column that holds whichever value control is current; SetValueControl places
		/// controls here.
		/// </summary>
		private const int kValueColumn = 2;

		/// <summary>
		/// These caches are static, so every row reads the same lists, and every row's listener
		/// replaces them. Only OnUpdateAttributes fills Families.
		/// </summary>
		private static IList<string> Tags = new List<string>();
		private static IList<string> Classifications = new List<string>();
		private static IList<string> Foundries = new List<string>();
		private static IList<string> Styles = new List<string>();
		private static IList<string> Families = new List<string>();

		/// <summary>
		/// The text box and date picker are built in code rather than in InitializeComponent, so
		/// they enter the layout only through SetValueControl.
		/// </summary>
		private TextBox valueTextBox = new TextBox();
		private DateTimePicker valueDateTime = new DateTimePicker();
		/// <summary>
		/// While true, FireCriteriaChangedEvent does nothing; it is set around bulk rebuilds of the
		/// drop lists.
		/// </summary>
		private bool suspendChangeEvents;

		/// <summary>
		/// Last triple reported to the parent; FireCriteriaChangedEvent compares against these to
		/// drop repeated notifications.
		/// </summary>
		private string previousTarget = string.Empty;
		private string previousOperator = string.Empty;
		private string previousValue = string.Empty;

		// events for parent Find Bar row management
		public delegate void OnAddButtonClickedEvent();
		/// <summary>
		/// Each event starts with an empty handler, so raising it with no subscribers does not
		/// throw.
		/// </summary>
		public event OnAddButtonClickedEvent OnAddButtonClicked = () => { };
		public delegate void OnRemoveButtonClickedEvent(FindRow thisRow);
		public event OnRemoveButtonClickedEvent OnRemoveButtonClicked = (FindRow c) => { };
		public delegate void OnCriteriaValueChangedEvent();
		public event OnCriteriaValueChangedEvent OnCriteriaValueChanged = () => { };

		/// <summary>
		/// These fields keep the listener objects referenced for as long as the row exists; Init
		/// attaches OnUpdateAttributes and OnGetAttributes through them.
		/// </summary>
		private AutoListener<SetAdvancedFindFontAttributesEventArgs> FontAttributesEventListener;
		private AutoListener<GetAttributesEventArgs> GetAttributesEventListener;

		private IContainer components;
		private TableLayoutPanel tableLayout;
		private Button removeButton;
		private Button addButton;
		private SuitcaseComboBox targetDropList;
		private SuitcaseComboBox operatorDropList;
		private SuitcaseComboBox valueDropList;

		/// <summary>
		/// InitializeComponent must run first because Init configures and wires the controls it
		/// creates.
		/// </summary>
		public FindRow()
		{
			this.InitializeComponent();
			this.Init();
		}

		/// <summary>
		/// Reverses GetQueryTarget, GetQueryOperator and GetQueryValue. The order target, operator,
		/// value matters, because each selection rebuilds or swaps the controls the next step
		/// writes into.
		/// </summary>
		public void SetQueryTerm(AdvancedFindQueryDO.QueryTerm term)
		{
			switch (term.Target)
			{
				// For these targets the stored Value is an operator item's Value, since the choice
				// lives in the operator list and the row shows no value control.
				case "duplicates":
				case "activation-state":
				case "fontLocation":
					this.SetTarget(term.Target);
					this.SetOperator(term.Value);
					break;

				// Has/no tags items both carry the Value "Matches", so they can only be told apart
				// by Name. For example, {Target "has-keywords", Value "0"} selects the Tags target
				// and the "no tags" operator.
				case "has-keywords":
					this.SetTarget("keyword");
					this.SelectDropListItemByName(this.operatorDropList,
						string.Equals(term.Value, "1")
						? SuitcaseResources.Find_HasTags
						: SuitcaseResources.Find_NoTags);
					break;

				case "has-comment":
					this.SetTarget("comment");
					this.SelectDropListItemByName(this.operatorDropList,
						string.Equals(term.Value, "1")
						? SuitcaseResources.Find_HasComment
						: SuitcaseResources.Find_NoComment);
					break;

				case "favorite":
					this.SetTarget("favorite");
					this.SelectDropListItemByName(this.operatorDropList,
						string.Equals(term.Value, "1")
						? SuitcaseResources.Yes
						: SuitcaseResources.No);
					break;

				case "problem-fonts":
					this.SetTarget("problem-fonts");
					this.SelectDropListItemByName(this.operatorDropList,
						string.Equals(term.Value, "1")
						? SuitcaseResources.Yes
						: SuitcaseResources.No);
					break;

				case "compatible-with-current-platform":
					this.SetTarget("compatible-with-current-platform");
					this.SelectDropListItemByName(this.operatorDropList,
						string.Equals(term.Value, "1")
						? SuitcaseResources.Find_IsCompatible
						: SuitcaseResources.Find_IsNotCompatible);
					break;

				// SetValue writes into whichever control the operator change placed in the layout,
				// so SetOperator must come before it.
				default:
					this.SetTarget(term.Target);
					this.SetOperator(term.Operator);
					this.SetValue(term.Value);
					break;
			}
		}

		/// <summary>
		/// The text box and date picker are configured before the target list is filled. Selecting
		/// the first target there already runs targetDropList_SelectedIndexChanged, which can put
		/// one of them in the layout. The listeners are created last.
		/// </summary>
		public void Init()
		{
			InitValueTextBox();
			InitDatePicker();
			SetTargetDropListItems();
			SetTabOrder();

			FontAttributesEventListener = new AutoListener<SetAdvancedFindFontAttributesEventArgs>(OnUpdateAttributes);
			GetAttributesEventListener = new AutoListener<GetAttributesEventArgs>(OnGetAttributes);

		}

		public bool ShowAddButton
		{
			set
			{
				this.addButton.Visible = value;
			}
		}

		/// <summary>
		/// When the remove button is hidden, the add button moves into column 3, the remove
		/// button's cell, so no empty column is left before it.
		/// </summary>
		public bool ShowRemoveButton
		{
			set
			{
				this.removeButton.Visible = value;
				if (!value)
				{
					this.tableLayout.SetColumn(this.addButton, 3);
				}
				else
				{
					this.tableLayout.SetColumn(this.addButton, 4);
				}
			}
		}

		/// <summary>
		/// Returns the selected target's Value, or empty when nothing is selected. The Tags and
		/// Comment targets are rewritten from the operator choice: Tags with a "has tags" or "no
		/// tags" operator becomes "has-keywords", and Comment with a has/no comment operator
		/// becomes "has-comment".
		/// </summary>
		public string GetQueryTarget()
		{
			var item = this.targetDropList.SelectedItem as DropListItem;
			var value = item != null ? item.Value : string.Empty;

			if (value == "keyword" || value == "comment")
			{
				item = this.operatorDropList.SelectedItem as DropListItem;
				if (item != null)
				{
					if (item.Name == SuitcaseResources.Find_HasTags || item.Name == SuitcaseResources.Find_NoTags)
					{
						value = "has-keywords";
					}
					else if (item.Name == SuitcaseResources.Find_HasComment || item.Name == SuitcaseResources.Find_NoComment)
					{
						value = "has-comment";
					}
				}
			}

			return value;
		}

		/// <summary>
		/// Text-style and attribute targets return the operator item's Value. The yes/no and
		/// enumerated targets return a fixed "Matches", because their actual choice is reported by
		/// GetQueryValue. An unlisted target, such as an empty one, gives an empty string.
		/// </summary>
		public string GetQueryOperator()
		{
			var item = this.operatorDropList.SelectedItem as DropListItem;
			var target = this.GetQueryTarget();
			var result = string.Empty;
			switch (target)
			{
				case "display-name":
				case "font-version":
				case "family":
				case "font-sense":
				case "date-added":
				case "font-type":
				case "keyword":
				case "foundry":
				case "comment":
				case "postscript-name":
				case "classification":
				case "style":
					if (item != null)
					{
						result = item.Value;
					}
					break;
				case "has-keywords":
				case "fontLocation":
				case "duplicates":
				case "temporary fonts":
				case "favorite":
				case "activation-state":
				case "has-comment":
				case "problem-fonts":
				case "compatible-with-current-platform":
					result = "Matches";
					break;
			}
			return result;
		}

		/// <summary>
		/// Where the value comes from depends on the target. It may be the text box, the operator
		/// list, the value drop list, a "1"/"0" flag derived from the operator's Name, or the date
		/// picker. For date-added with the Recent operator the value is "Recent"; otherwise a
		/// picked date of 5 March 2021 gives "2021-03-05". Targets with no case, such as "temporary
		/// fonts", give an empty string.
		/// </summary>
		public string GetQueryValue()
		{
			string value = string.Empty;
			var item = this.operatorDropList.SelectedItem as DropListItem;
			string target = this.GetQueryTarget();
			switch (target)
			{
				case "postscript-name":
				case "display-name":
				case "font-version":
				case "font-sense":
				case "comment":
					value = this.valueTextBox.Text;
					break;

				case "fontLocation":
				case "duplicates":
				case "activation-state":
					// GetSelectedValue can return null here, so this value may be null rather than
					// empty.
					value = this.GetSelectedValue(this.operatorDropList);
					break;

				case "favorite":
				case "problem-fonts":
					value = item != null ? item.Value : string.Empty;
					break;

				case "keyword":
				case "foundry":
				case "font-type":
				case "classification":
				case "style":
				case "family":
					// Family uses the editable DropDown style, so typed text is read. The other
					// attribute targets read the selected item's Value.
					value = this.valueDropList.DropDownStyle == ComboBoxStyle.DropDown
						? this.valueDropList.Text
						: this.GetSelectedValue(this.valueDropList);
					break;

				case "has-keywords":
					value = item != null && item.Name == SuitcaseResources.Find_HasTags ? "1" : "0";
					break;

				case "has-comment":
					value = item != null && item.Name == SuitcaseResources.Find_HasComment ? "1" : "0";
					break;

				case "compatible-with-current-platform":
					value = item != null && item.Name == SuitcaseResources.Find_IsCompatible ? "1" : "0";
					break;

				case "date-added":
					value = item != null && item.Name == SuitcaseResources.Find_Recent ? "Recent" : this.valueDateTime.Value.ToString("yyyy-MM-dd");
					break;
			}
			return value;
		}

		/// <summary>
		/// Selects the first item whose Value matches. If none matches, the current selection is
		/// left unchanged.
		/// </summary>
		private void SelectDropListItemByValue(SuitcaseComboBox list, string value)
		{
			// find matching item and select it
			foreach (var obj in list.Items)
			{
				var item = obj as DropListItem;
				if (item != null && item.Value == value)
				{
					list.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// Same as SelectDropListItemByValue but matches on the displayed Name. This is needed
		/// where several operator items share one Value.
		/// </summary>
		private void SelectDropListItemByName(SuitcaseComboBox list, string value)
		{
			// find matching item and select it
			foreach (var obj in list.Items)
			{
				var item = obj as DropListItem;
				if (item != null && item.Name == value)
				{
					list.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// For cached attribute targets, first rebuilds the list from the static cache if it is out
		/// of date. It then selects the item with the given Value, appending one if none exists.
		/// </summary>
		private void SelectDropListItemByText(SuitcaseComboBox list, string value)
		{
			string target = this.GetQueryTarget();
			if (target == "font-type" ||
				target == "keyword" ||
				target == "foundry" ||
				target == "classification" ||
				target == "style")
			{
				// see if have to reinit from cache
				IList<string> attrs = this.GetAttributeValues(target);
				bool loadAttribs = false;
				// The list counts as stale when its length differs from the cache or any position
				// holds a different Value.
				if (attrs.Count != list.Items.Count)
				{
					loadAttribs = true;
				}
				else
				{
					// go through each item to see if need to update
					for (int i = 0; i < attrs.Count; i++)
					{
						var item = list.Items[i] as DropListItem;
						if (attrs[i] != item.Value)
						{
							loadAttribs = true;
							break;
						}
					}
				}
				if (loadAttribs)
				{
					list.Items.Clear();
					this.SetAttributeDropListValues(attrs, false);
				}
			}

			// find matching item and select it
			bool foundItem = false;
			foreach (var obj in list.Items)
			{
				var item = obj as DropListItem;
				if (item != null && item.Value == value)
				{
					list.SelectedItem = item;
					foundItem = true;
					break;
				}
			}

			// if couldn't find match, then add the item so we don't lose the custom value
			if (!foundItem)
			{
				// For example, with Tags cached as ["Serif", "Sans"] and a saved value "Script",
				// the list is reloaded to 2 items and then gains a third, "Script", which is
				// selected.
				var newItem = new DropListItem(value, value);
				list.Items.Add(newItem);
				list.SelectedItem = newItem;
			}
		}

		private void SetTarget(string target)
		{
			this.SelectDropListItemByValue(this.targetDropList, target);
		}

		/// <summary>
		/// "temporary fonts" has no operator items, so there is nothing to select.
		/// </summary>
		private void SetOperator(string op)
		{
			if (this.GetQueryTarget() != "temporary fonts")
			{
				this.SelectDropListItemByValue(this.operatorDropList, op);
			}
		}

		/// <summary>
		/// Does nothing when the row already yields this value. Otherwise it writes into whichever
		/// value control is currently hosted in the layout. For the date picker, text that
		/// DateTime.Parse cannot read throws.
		/// </summary>
		private void SetValue(string value)
		{
			if (this.GetQueryValue() != value)
			{
				if (this.tableLayout.Contains(this.valueDateTime))
				{
					this.valueDateTime.Value = DateTime.Parse(value);
				}
				else if (this.tableLayout.Contains(this.valueTextBox))
				{
					valueTextBox.Text = value;
				}
				else if (this.tableLayout.Contains(this.valueDropList))
				{
					if (valueDropList.DropDownStyle == ComboBoxStyle.DropDown)
					{
						// autocomplete list items into combobox textbox
						this.valueDropList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
						this.valueDropList.AutoCompleteSource = AutoCompleteSource.ListItems;
						this.valueDropList.Text = value;
					}
					else
					{
						this.valueDropList.AutoCompleteMode = AutoCompleteMode.None;
						this.valueDropList.AutoCompleteSource = AutoCompleteSource.None;
						this.SelectDropListItemByText(this.valueDropList, value);
					}
				}
			}
		}

		/// <summary>
		/// Returns null, not empty, when no DropListItem is selected. That includes lists filled
		/// with plain strings, such as the family list.
		/// </summary>
		private string GetSelectedValue(SuitcaseComboBox combobox)
		{
			var item = combobox.SelectedItem as DropListItem;
			if (item == null)
			{
				return null;
			}
			return item.Value;
		}

		/// <summary>
		/// The parent find bar handles adding and removing rows; this row only raises the events.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			this.OnAddButtonClicked();
		}

		/// <summary>
		/// Passes this row so the parent knows which row to remove.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			this.OnRemoveButtonClicked(this);
		}

		/// <summary>
		/// Items are grouped with separators. Setting SelectedIndex to 0 runs
		/// targetDropList_SelectedIndexChanged, which gives the new row its operators and value
		/// control. InitWidth is called after all items are added.
		/// </summary>
		private void SetTargetDropListItems()
		{
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.PostscriptName, "postscript-name"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Name, "display-name"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.FamilyName, "family"));

			this.targetDropList.AddSeparator();

			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Activation, "activation-state"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Duplicates, "duplicates"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.FontSenseID, "font-sense"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Location, "fontLocation"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.ProblemFonts, "problem-fonts"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.TemporaryFonts, "temporary fonts"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Type, "font-type"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Version, "font-version"));


			this.targetDropList.AddSeparator();

			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Classification, "classification"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Foundry, "foundry"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Style, "style"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Tags, "keyword"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Favorite, "favorite"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Comment, "comment"));

			this.targetDropList.AddSeparator();

			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.DateAdded, "date-added"));
			this.targetDropList.Items.Add(new DropListItem(SuitcaseResources.Platform, "compatible-with-current-platform"));

			this.targetDropList.SelectedIndex = 0;

			this.targetDropList.InitWidth();
		}

		/// <summary>
		/// Rebuilds the operator list for a target and hides the operator list when the target has
		/// no operators.
		/// </summary>
		private void InitOperators(DropListItem selectedItem)
		{
			// The target item passed in is preferred over GetQueryTarget. GetQueryTarget reads the
			// operator list, which still holds the previous target's operators and could map Tags
			// or Comment to the has/no form.
			string targetName = selectedItem != null ? selectedItem.Value : this.GetQueryTarget();
			bool visible = true;
			this.operatorDropList.Items.Clear();
			switch (targetName)
			{
				case "activation-state":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Activated, "Activated"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_AutoActivated, "AutoActive"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Deactivated, "NotActivated"));
					break;

				case "display-name":
				case "font-version":
				case "family":
				case "font-sense":
				case "postscript-name":

					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Contains, "Contains"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotContain, "NotContains"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_StartsWith, "StartsWith"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotStartWith, "NotStartsWith"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Matches, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotMatch, "NotMatches"));
					break;

				case "has-keywords":
				case "keyword":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Matches, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotMatch, "NotMatches"));
					// Both items share "Matches" with the plain Matches item; GetQueryTarget and
					// GetQueryValue distinguish them by Name.
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_HasTags, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_NoTags, "Matches"));
					break;

				case "duplicates":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.PostscriptName, "FontFace__postscript_name"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.FontSenseID, "FontFace__fontsense_chk"));
					break;

				case "foundry":
				case "classification":
				case "style":
				case "font-type":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Matches, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotMatch, "NotMatches"));
					visible = true;
					break;

				// This target has no operators and no value, so both are removed from view.
				case "temporary fonts":
					visible = false;
					this.SetValueControl(null);
					break;

				case "date-added":
					// Recent reuses "Matches"; the other date operators map to prefix and ordering
					// comparisons on the formatted date.
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Recent, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_On, "StartsWith"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Before, "LessThan"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_After, "GreaterThan"));
					break;

				case "fontLocation":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Vault, "Vault"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_LeftInPlace, "LeftInPlace"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_System, "AllSystemFonts"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Google, "Google"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Typekit, "Typekit"));
					break;

				case "favorite":
				case "problem-fonts":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Yes, "1"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.No, "0"));
					break;

				case "compatible-with-current-platform":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_IsCompatible, "1"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_IsNotCompatible, "0"));
					break;

				case "comment":
				case "has-comment":
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Contains, "Contains"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotContain, "NotContains"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Matches, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_DoesNotMatch, "NotMatches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_HasComment, "Matches"));
					this.operatorDropList.Items.Add(new DropListItem(SuitcaseResources.Find_NoComment, "Matches"));
					break;
			}

			this.operatorDropList.Visible = visible;
			this.operatorDropList.InitWidth();
		}

		/// <summary>
		/// Fills the value drop list for attribute targets. For other targets it only empties the
		/// list. setDefault selects the first cached item.
		/// </summary>
		private void InitValues(bool setDefault)
		{
			string target = this.GetQueryTarget();

			this.valueDropList.Items.Clear();
			switch (target)
			{
				case "keyword":
				case "foundry":
				case "classification":
				case "style":
					{
						this.SetAttributeDropListValues(this.GetAttributeValues(target), setDefault);
					}
					break;
				// Font type ignores setDefault and preselects the "OpenType - TT" entry.
				case "font-type":
					{
						this.SetAttributeDropListValues(this.GetAttributeValues(target), false);

						// Default to OpenType TT
						this.SelectDropListItemByValue(this.valueDropList, "OpenType - TT");
					}
					break;
				// Family is filled with plain strings rather than DropListItems, and its first
				// entry is selected when the list is non-empty.
				case "family":
					{
						this.SetAttributeValues(this.GetAttributeValues(target));
					}
					break;
			}
		}

		/// <summary>
		/// Each attribute becomes an item with the same Name and Value. An empty list leaves
		/// nothing selected.
		/// </summary>
		private void SetAttributeDropListValues(IList<string> attributes, bool setDefault)
		{
			this.valueDropList.Items.Clear();
			foreach (var attribute in attributes)
			{
				this.valueDropList.Items.Add(new DropListItem(attribute, attribute));
			}
			if (setDefault)
			{
				// Default to first
				if (attributes.Count > 0)
				{
					this.SelectDropListItemByValue(this.valueDropList, attributes[0]);
				}
			}
		}

		private void SetAttributeValues(IList<string> attributes)
		{
			this.valueDropList.Items.Clear();
			if (attributes.Count > 0)
			{
				this.valueDropList.Items.AddRange(attributes.ToArray());
				this.valueDropList.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Removes and hides all three value controls, then hosts the given one in column
		/// kValueColumn. Passing null leaves the value column empty. Layout is suspended so the
		/// swap is laid out once.
		/// </summary>
		private void SetValueControl(Control control)
		{
			this.SuspendLayout();

			this.tableLayout.Controls.Remove(this.valueTextBox);
			this.tableLayout.Controls.Remove(this.valueDropList);
			this.tableLayout.Controls.Remove(this.valueDateTime);

			this.valueDropList.Visible = false;
			this.valueTextBox.Visible = false;
			this.valueDateTime.Visible = false;

			if (control != null)
			{
				this.tableLayout.Controls.Add(control);
				this.tableLayout.SetColumn(control, FindRow.kValueColumn);
				this.tableLayout.SetRow(control, 0);
				control.Visible = true;
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// The target change rebuilds operators and values and resets the operator to its first
		/// item. That reset runs operatorDropList_SelectedIndexChanged, which picks the value
		/// control. Events are suspended through all of this, so the parent gets one notification
		/// at the end instead of several intermediate ones.
		/// </summary>
		private void targetDropList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// we reinit values in operator so suspend or will prematurely fire change events
			this.suspendChangeEvents = true;

			var combo = sender as SuitcaseComboBox;
			var item = combo?.SelectedItem as DropListItem;
			this.InitOperators(item);
			this.InitValues(true);

			// Nothing is selected when the target has no operators, as with "temporary fonts".
			if (this.operatorDropList.Items.Count > 0)
			{
				this.operatorDropList.SelectedIndex = 0;
				this.valueTextBox.Clear();
			}

			this.suspendChangeEvents = false;

			FireCriteriaChangedEvent();
		}

		private void ValueTextBox_TextChanged(object sender, EventArgs e)
		{
			FireCriteriaChangedEvent();
		}

		/// <summary>
		/// The value drop list raises both TextChanged and SelectedIndexChanged for one edit; the
		/// comparison in FireCriteriaChangedEvent keeps this to one notification.
		/// </summary>
		private void valueDropList_TextChanged(object sender, EventArgs e)
		{
			FireCriteriaChangedEvent();
		}

		/// <summary>
		/// Chooses the value control from the current target. This runs after every operator
		/// change, including the reset done on a target change.
		/// </summary>
		private void operatorDropList_SelectedIndexChanged(object sender, EventArgs e)
		{
			var target = this.GetQueryTarget();
			switch (target)
			{
				case "duplicates":
				case "activation-state":
				case "temporary fonts":
				case "favorite":
				case "problem-fonts":
				case "compatible-with-current-platform":
				case "fontLocation":
					this.SetValueControl(null);
					break;

				case "font-sense":
				case "postscript-name":
				case "display-name":
				case "font-version":
				case "comment":
					this.SetValueControl(this.valueTextBox);
					break;

				case "family":
					this.valueDropList.DropDownStyle = ComboBoxStyle.DropDown;
					this.SetValueControl(this.valueDropList);
					break;

				case "foundry":
				case "keyword":
				case "classification":
				case "style":
				case "font-type":
					this.valueDropList.DropDownStyle = ComboBoxStyle.DropDownList;
					this.SetValueControl(this.valueDropList);
					break;

				// The has/no operator choice is the whole criterion, so no value control is shown.
				case "has-keywords":
				case "has-comment":
					this.valueDropList.DropDownStyle = ComboBoxStyle.DropDownList;
					this.SetValueControl(null);
					break;
				// Recent needs no date; any other date operator shows the date picker.
				case "date-added":
					if (this.GetQueryValue() == "Recent")
					{
						this.SetValueControl(null);
					}
					else
					{
						this.SetValueControl(valueDateTime);
					}
					break;
			}

			FireCriteriaChangedEvent();
		}

		private void ValueControl_Changed(object sender, EventArgs e)
		{
			FireCriteriaChangedEvent();
		}

		/// <summary>
		/// Refreshes the tag, classification, foundry and style caches from objects carrying a
		/// name; Families is not touched here. If the value drop list is showing, it is rebuilt so
		/// new attributes appear.
		/// </summary>
		private void OnGetAttributes(object sender, GetAttributesEventArgs e)
		{
			Tags = new List<string>(e.Data.Tags.Select(t => t.name));
			Classifications = new List<string>(e.Data.Classifications.Select(c => c.name));
			Foundries = new List<string>(e.Data.Foundries.Select(f => f.name));
			Styles = new List<string>(e.Data.Styles.Select(s => s.name));

			if (this.valueDropList.Visible)
			{
				switch (this.valueDropList.DropDownStyle)
				{
					case ComboBoxStyle.DropDown:
					case ComboBoxStyle.DropDownList:
						// The current text or selection is captured before InitValues clears the
						// list, so it can be restored afterwards.
						string selected = this.valueDropList.DropDownStyle == ComboBoxStyle.DropDown
							? this.valueDropList.Text
							: this.GetSelectedValue(this.valueDropList);

						this.suspendChangeEvents = true; // we reinit values in operator so suspend or will prematurely fire change events
						// The first item is defaulted only when nothing was selected before.
						this.InitValues(selected == null);
						if (selected != null)
						{
							if (this.valueDropList.DropDownStyle == ComboBoxStyle.DropDown)
							{
								this.valueDropList.Text = selected;
							}
							else
							{
								// SelectDropListItemByText appends the old value if the new
								// attributes no longer contain it, so the criterion is not
								// silently changed.
								this.SelectDropListItemByText(this.valueDropList, selected);
							}
						}
						this.suspendChangeEvents = false;
						break;
				}
			}
		}

		/// <summary>
		/// TextChanged is wired here because this text box is not part of InitializeComponent;
		/// MaxLength caps typed values at 150 characters.
		/// </summary>
		private void InitValueTextBox()
		{
			this.valueTextBox.Dock = DockStyle.Top;
			this.valueTextBox.Margin = new Padding(5, 5, 0, 0);
			this.valueTextBox.Visible = false;
			this.valueTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.valueTextBox.TabStop = true;
			this.valueTextBox.MaxLength = 150;
			this.valueTextBox.TextChanged += new EventHandler(this.ValueTextBox_TextChanged);
		}

		/// <summary>
		/// The picker shows short dates and is limited to the range set below; GetQueryValue
		/// formats its value as yyyy-MM-dd.
		/// </summary>
		private void InitDatePicker()
		{
			this.valueDateTime.Format = DateTimePickerFormat.Short;
			this.valueDateTime.MinDate = new DateTime(1970, 1, 1, 1, 0, 0, DateTimeKind.Utc);
			this.valueDateTime.MaxDate = new DateTime(2050, 12, 31, 23, 59, 59, DateTimeKind.Utc);
			this.valueDateTime.Dock = DockStyle.Top;
			this.valueDateTime.ValueChanged += new EventHandler(this.ValueControl_Changed);
		}

		/// <summary>
		/// These indices replace the ones set in InitializeComponent. All three value controls get
		/// consecutive stops ahead of the buttons, though only one is hosted at a time.
		/// </summary>
		private void SetTabOrder()
		{
			this.targetDropList.TabIndex = 0;
			this.operatorDropList.TabIndex = 1;
			this.valueTextBox.TabIndex = 2;
			this.valueDropList.TabIndex = 3;
			this.valueDateTime.TabIndex = 4;
			this.removeButton.TabIndex = 5;
			this.addButton.TabIndex = 6;
		}

		/// <summary>
		/// Cached targets return the shared static list itself, not a copy, and callers here only
		/// read it. Font type returns a fresh fixed list on each call; any other target returns a
		/// new empty list.
		/// </summary>
		private IList<string> GetAttributeValues(string target)
		{
			switch (target)
			{
				case "keyword": return Tags;
				case "foundry": return Foundries;
				case "classification": return Classifications;
				case "style": return Styles;
				case "family": return Families;
				case "font-type": return new List<string>
				{
					"CID",
					"OpenType - PS",
					"OpenType - TT",
					"PostScript",
					"PostScript - MM",
					"TrueType",
					"TrueType Collection",
					"--"
				};
			}

			return new List<string>();
		}

		/// <summary>
		/// Replaces all five caches, including Families. Unlike OnGetAttributes, it does not
		/// refresh a list already on screen; the new values are picked up at the next InitValues or
		/// SelectDropListItemByText.
		/// </summary>
		private void OnUpdateAttributes(object sender, SetAdvancedFindFontAttributesEventArgs e)
		{
			Tags = new List<string>(e.Data.Tags);
			Classifications = new List<string>(e.Data.Classifications);
			Foundries = new List<string>(e.Data.Foundries);
			Styles = new List<string>(e.Data.Styles);
			Families = new List<string>(e.Data.Families);
		}

		/// <summary>
		/// Reads the full triple and raises OnCriteriaValueChanged only if one part changed. For
		/// example, typing "Ari" after "Ar" fires once, and a second event carrying the same "Ari"
		/// does not.
		/// </summary>
		private void FireCriteriaChangedEvent()
		{
			if (!this.suspendChangeEvents)
			{
				string newTarget = this.GetQueryTarget();
				string newOperator = this.GetQueryOperator();
				string newValue = this.GetQueryValue();

				// update and tell the parent to update if the criteria changed
				if ((newTarget != this.previousTarget) || (newOperator != this.previousOperator) || (newValue != this.previousValue))
				{
					this.previousTarget = newTarget;
					this.previousOperator = newOperator;
					this.previousValue = newValue;

					this.OnCriteriaValueChanged();
				}
			}
		}

		private void SetButtonBorderSize(Button button, int size)
		{
			button.FlatAppearance.BorderSize = 1;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Mouse capture keeps move events coming to this row while the pointer is over child
			// buttons, so the hover border can follow the pointer. The capture is released on
			// leave, and over a child control, which would otherwise lose its click.
			this.Capture = this.ClientRectangle.Contains(e.Location) && this.tableLayout.GetChildAtPoint(e.Location) == null;
			this.removeButton.FlatAppearance.BorderSize = this.removeButton.ClientRectangle.Contains(e.Location) ? 1 : 0;
			this.addButton.FlatAppearance.BorderSize = this.addButton.ClientRectangle.Contains(e.Location) ? 1 : 0;
		}

		/// <summary>
		/// Releases capture and clears both hover borders once the pointer leaves the row.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			this.Capture = false;
			this.removeButton.FlatAppearance.BorderSize = 0;
			this.addButton.FlatAppearance.BorderSize = 0;
		}

		/// <summary>
		/// Disposes the designer component container when called from Dispose, then lets the base
		/// control dispose its children.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed layout: target in column 0, operator in 1, the stretching value column
		/// in 2, and the remove and add buttons in 3 and 4. The value drop list starts in column 2
		/// until SetValueControl replaces it.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayout = new TableLayoutPanel();
			this.removeButton = new Button();
			this.addButton = new Button();
			this.targetDropList = new SuitcaseComboBox();
			this.operatorDropList = new SuitcaseComboBox();
			this.valueDropList = new SuitcaseComboBox();
			this.tableLayout.SuspendLayout();
			this.SuspendLayout();
			this.tableLayout.ColumnCount = 5;
			this.tableLayout.ColumnStyles.Add(new ColumnStyle());
			this.tableLayout.ColumnStyles.Add(new ColumnStyle());
			this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
			this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32f));
			this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
			this.tableLayout.Controls.Add(this.removeButton, 3, 0);
			this.tableLayout.Controls.Add(this.addButton, 4, 0);
			this.tableLayout.Controls.Add(this.targetDropList, 0, 0);
			this.tableLayout.Controls.Add(this.operatorDropList, 1, 0);
			this.tableLayout.Controls.Add(this.valueDropList, 2, 0);
			this.tableLayout.Dock = DockStyle.Top;
			this.tableLayout.Location = new Point(0, 0);
			this.tableLayout.Margin = new Padding(0);
			this.tableLayout.MinimumSize = new Size(200, 30);
			this.tableLayout.Name = "tableLayout";
			this.tableLayout.RowCount = 1;
			this.tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.tableLayout.Size = new Size(646, 30);
			this.tableLayout.TabIndex = 0;
			this.removeButton.Anchor = AnchorStyles.Top;
			this.removeButton.Cursor = Cursors.Hand;
			this.removeButton.FlatAppearance.BorderSize = 0;
			this.removeButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(224, 224, 224);
			this.removeButton.FlatAppearance.MouseOverBackColor = Color.DarkGray;
			this.removeButton.FlatStyle = FlatStyle.Flat;
			this.removeButton.Image = (Image)SuitcaseResources.Minus;
			this.removeButton.Location = new Point(590, 3);
			this.removeButton.Margin = new Padding(5, 3, 0, 0);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size(23, 23);
			this.removeButton.TabIndex = 3;
			this.removeButton.UseVisualStyleBackColor = true;
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			this.addButton.Anchor = AnchorStyles.Top;
			this.addButton.Cursor = Cursors.Hand;
			this.addButton.FlatAppearance.BorderSize = 0;
			this.addButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(224, 224, 224);
			this.addButton.FlatAppearance.MouseOverBackColor = Color.DarkGray;
			this.addButton.FlatStyle = FlatStyle.Flat;
			this.addButton.Image = (Image)SuitcaseResources.Plus;
			this.addButton.Location = new Point(621, 3);
			this.addButton.Margin = new Padding(5, 3, 0, 0);
			this.addButton.Name = "addButton";
			this.addButton.Size = new Size(23, 23);
			this.addButton.TabIndex = 4;
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new EventHandler(this.addButton_Click);
			this.targetDropList.DisplayMember = "Name";
			this.targetDropList.Dock = DockStyle.Fill;
			this.targetDropList.DrawMode = DrawMode.OwnerDrawFixed;
			this.targetDropList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.targetDropList.FlatStyle = FlatStyle.System;
			this.targetDropList.FormattingEnabled = true;
			this.targetDropList.Location = new Point(5, 4);
			this.targetDropList.Margin = new Padding(5, 4, 5, 0);
			this.targetDropList.Name = "targetDropList";
			this.targetDropList.Size = new Size(100, 21);
			this.targetDropList.TabIndex = 0;
			this.targetDropList.SelectedIndexChanged += new EventHandler(this.targetDropList_SelectedIndexChanged);
			this.operatorDropList.DisplayMember = "Name";
			this.operatorDropList.Dock = DockStyle.Fill;
			this.operatorDropList.DrawMode = DrawMode.OwnerDrawFixed;
			this.operatorDropList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.operatorDropList.FlatStyle = FlatStyle.System;
			this.operatorDropList.FormattingEnabled = true;
			this.operatorDropList.Location = new Point(115, 4);
			this.operatorDropList.Margin = new Padding(5, 4, 5, 0);
			this.operatorDropList.Name = "operatorDropList";
			this.operatorDropList.Size = new Size(100, 21);
			this.operatorDropList.TabIndex = 1;
			this.operatorDropList.SelectedIndexChanged += new EventHandler(this.operatorDropList_SelectedIndexChanged);
			this.valueDropList.DisplayMember = "Name";
			this.valueDropList.Dock = DockStyle.Fill;
			this.valueDropList.DrawMode = DrawMode.OwnerDrawFixed;
			this.valueDropList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.valueDropList.FlatStyle = FlatStyle.System;
			this.valueDropList.FormattingEnabled = true;
			this.valueDropList.Location = new Point(225, 4);
			this.valueDropList.Margin = new Padding(5, 4, 0, 0);
			this.valueDropList.Name = "valueDropList";
			this.valueDropList.Size = new Size(359, 21);
			this.valueDropList.TabIndex = 2;
			this.valueDropList.SelectedIndexChanged += new EventHandler(this.ValueControl_Changed);
			this.valueDropList.TextChanged += new EventHandler(this.valueDropList_TextChanged);
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayout);
			this.Margin = new Padding(0);
			this.Name = "FindRow";
			this.Size = new Size(646, 30);
			this.tableLayout.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
