/*
 * Base tree node for one data object: its text comes from the display name, selection is stored in
 * the TreeNode Checked flag, and a replaceable NodeRenderer draws the row and supplies the hit
 * rectangles. A click is split over press and release. A plain press on an unselected row selects
 * it. The release then toggles activation, expands or collapses, or starts a rename, but a rename
 * only happens when that press did not just select the node.
 */
using System.Collections.Generic;
using Suitcase.DataObjects;
using Suitcase.Utils;

namespace Suitcase.LibraryPane.TreeView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Quavavan.CoreServices;

    using Suitcase.Dialogs;
    using Suitcase.Properties;

    using Application = System.Windows.Forms.Application;

    public class Node : System.Windows.Forms.TreeNode
	{
		public Node(BaseDO dataObject)
		{
			this.Renderer = new NodeRenderer(this);
			this.DataObject = dataObject;
			base.Text = dataObject.DisplayName;
		}
		/// <summary>
		/// Two nodes are equal when both have data objects with the same hash code; a node without
		/// a data object equals nothing, not even itself.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool result = false;
			Node n = obj as Node;
			if (n != null && n.DataObject != null && this.DataObject != null)
			{
				result = n.DataObject.GetHashCode() == this.DataObject.GetHashCode();
			}
			return result;
		}
		public override int GetHashCode()
		{
			if (this.DataObject == null)
			{
				return this.Name.GetHashCode();
			}
			return this.DataObject.GetHashCode();
		}
		public NodeRenderer Renderer { get; protected set; }
		public BaseDO DataObject { get; private set; }
        #region Activation
        public virtual void ToggleActivation()
		{
			bool actonActivation = false;
			List<int> fontIDs = new List<int> ();
			List<int> libraryIDs = new List<int> ();
			List<int> setIDs = new List<int> ();
			List<int> smartSearchIDs = new List<int> ();
			bool activatePermanently = KeyboardUtils.ShouldActivatePermanently();
			int activationMode = DataObject.ActivationModeForToggle;

			// Only library and set container types set actonActivation and add their ID; smart
			// searches and every other type leave the toggle doing nothing.
			switch (DataObject.Type)
			{
				case BaseDO.ContainerTypes.SmartSearch:
				case BaseDO.ContainerTypes.SmartSearchLocked:
					break;
				case BaseDO.ContainerTypes.Library_Google:
				case BaseDO.ContainerTypes.Library_Local:
				case BaseDO.ContainerTypes.Library_Temporary:
                case BaseDO.ContainerTypes.Library_TeamSync:
                case BaseDO.ContainerTypes.Library_TypeSync:
                case BaseDO.ContainerTypes.Library_TypeKit:
                    actonActivation = true;
					libraryIDs.Add(this.DataObject.ID);
					break;
				case BaseDO.ContainerTypes.Set:
				case BaseDO.ContainerTypes.Set_System:
				case BaseDO.ContainerTypes.Set_Application:
					actonActivation = true;
					setIDs.Add(this.DataObject.ID);
					break;
				default:
					break;
			}
			if (actonActivation)
			{
				// With a permanent request and a mode other than indefinite, fonts are activated
				// permanently; otherwise the toggle flips, so mode 0 activates temporarily and any
				// other mode deactivates.
				if (activatePermanently && activationMode != (int)Suitcase.UICoreInterface.Enums.ActivationModeType.HUB_MODE_ACTIVATE_USE_INDEFINITELY)
				{
                    UICoreManager.Instance.ActivateFonts(fontIDs, libraryIDs, setIDs, smartSearchIDs, activatePermanently, false);
				}
				else
				{
					if (activationMode == kInactiveActivationMode)
					{
                        UICoreManager.Instance.ActivateFonts(fontIDs, libraryIDs, setIDs, smartSearchIDs, false, false);
					}
					else
					{
                        UICoreManager.Instance.DeactivateFonts(fontIDs, libraryIDs, setIDs, smartSearchIDs);
					}
				}
			}
        }
		#endregion
		#region Mouse Events
		public virtual void OnMouseButtonDown(Point pt)
		{
			bool control = (Control.ModifierKeys & Keys.Control) != 0;
			Rectangle expandBoxRect = NodeRenderer.GetDisclosureIconRect(this);
			// A press without Ctrl on an unselected row outside the arrow selects it and sets
			// singleSelectionChanged, so the matching release skips the rename; with Ctrl, the
			// press toggles selection instead.
			if (!control && !this.IsSelected && !expandBoxRect.Contains(pt))
			{
				// only select a single node, once the mouse button is up.
				singleSelectionChanged = true;
				this.IsSelected = true;
			}
			else if (control)
			{
				this.IsSelected = !this.IsSelected;
			}
		}
		public virtual void OnMouseButtonUp(Point pt, MouseButtons button)
		{
			Rectangle expandBoxRect = NodeRenderer.GetDisclosureIconRect(this);
			Rectangle activationRect = NodeRenderer.GetActivationModeRect(this);
			if (activationRect.Contains(pt))
			{
				this.ToggleActivation();
			}
			else if (expandBoxRect.Contains(pt))
			{
				if (this.IsExpanded)
				{
					this.Collapse(true);
				}
				else
				{
					this.Expand();
				}
			}
			else if (this.IsSelected && !singleSelectionChanged)
			{
				bool control = (Control.ModifierKeys & Keys.Control) != 0;
				// A rename starts only on a left release without Ctrl over the measured label of a
				// node that was already selected before this click.
				if (button == MouseButtons.Left && !control && DataObject.CanRename && this.IsSelected)
				{
					if (NodeRenderer.GetMeasuredLabelTextRect(this).Contains(pt))
					{
						this.BeginEdit();
					}
				}
			}
			singleSelectionChanged = false;
		}
		public void BeginEdit()
		{
			// Pending messages are processed first, and the edit itself is posted so that it runs
			// after the current mouse handling returns.
			Application.DoEvents();
			MethodInvoker startEditing = delegate
			{
				if (this.TreeView != null && !this.TreeView.IsDisposed)
				{
					this.TreeView.LabelEdit = true;

					Rectangle rect = NodeRenderer.GetTextRect(this);
					// Sets the tree indent so that the edit box lines up with the drawn text; for
					// example, text starting at X 90 on level 2 gives an indent of 45.
					TreeView.Indent = (this.Level > 0) ?
						rect.Left / this.Level :
						rect.Left;

					base.BeginEdit();
				}
			};

			if (this.TreeView != null)
			{
				TreeView.BeginInvoke(startEditing);
			}
		}
		public virtual void OnMouseMove(Point pt)
		{
			// Over the arrow of a node with children, the hand cursor shows and no hover border is
			// drawn; elsewhere the border is drawn straight onto the window.
			if (NodeRenderer.GetDisclosureIconRect(this).Contains(pt) && Nodes.Count > 0)
			{
				this.TreeView.Cursor = Cursors.Hand;
				return;
			}
			else
			{
				using (Graphics g = Graphics.FromHwnd(this.TreeView.Handle))
				{
					this.Renderer.DrawHover(g);
				}
			}
			this.TreeView.Cursor = Renderer.HoverCursor;
		}
		#endregion

		public bool IsSelected
		{
			get
			{
				return this.Checked;
			}
			set
			{
				// Setting the value is ignored for non-selectable data objects, and Checked is
				// written only when the value actually changes.
				if (IsSelectable)
				{
					if (this.Checked != value)
					{
						this.Checked = value;
					}
				}
			}
		}
		public bool IsSelectable
		{
			get
			{
				return DataObject.Selectable;
			}
		}
		public bool IsDragOver
		{
			get;
			set;
		}
		public virtual bool HasContextualMenu
		{
			get
			{
				return true;
			}
		}
		public Rectangle Bounds
		{
			get
			{
				Rectangle bounds = Rectangle.Empty;
				if (this.TreeView != null)
				{
					// Spans the full client width from X 0 rather than the TreeNode's text-only
					// bounds; it is empty when the node is not in a tree.
					bounds = new Rectangle(0, base.Bounds.Y, this.TreeView.ClientRectangle.Width, base.Bounds.Height);
				}
				return bounds;
			}
		}
		private bool singleSelectionChanged = false;
		private const int kInactiveActivationMode = 0;
	}
}
