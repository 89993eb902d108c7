/*
 * Displays the library pane as an owner-drawn tree of category headers, libraries, sets, smart
 * searches and document tracking sets, and keeps its own multi-selection on each Node's IsSelected
 * flag instead of the native tree selection. SetData rebuilds the whole tree from a LibraryPaneDO,
 * and ApplyLibraryDelta patches only item counts; both are bracketed by the private
 * BeginUpdate/EndUpdate pair, which saves scroll position and selection. Mouse, keyboard and
 * type-ahead input go through HandleSelectionChange, then SendSelectionEvent, which broadcasts
 * only when the selected set differs from lastSelection. Expand and collapse broadcast the
 * expanded keys, drag and drop decide legality in GetDropEffect and forward drops to
 * UICoreManager, and RegisterEvents and Init must be called after construction to hook the
 * listeners and type-ahead.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Suitcase.LibraryPane.TreeView;
using Suitcase.BaseControls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Suitcase.DataObjects;
using Suitcase.Utils;
using Quavavan.CoreServices;

namespace Suitcase
{
	/** A tree view class specific to displaying the Library Pane */
	partial class LibraryTreeView : DoubleBufferedTreeView, IDragEnabledControl
	{
		/// <summary>
		/// These four listeners are created only by RegisterEvents and stay null until it runs;
		/// each routes a pane-wide query or request to a handler in this class.
		/// </summary>
		private AutoListener<GetSelectedFontContainersEventArgs> GetSelectedFontContainersListener;
		private AutoListener<InitiateInlineEditLibraryPaneEventArgs> InlineEditListener;
		private AutoListener<GetFocusedControlEventArgs> GetFocusedControlListener;
		private AutoListener<GetFontContainersEventArgs> GetFontContainersListener;
		/// <summary>
		/// Selection captured by BeginUpdate(true) and reapplied by EndUpdate(true).
		/// </summary>
		private List<Node> savedSelection = null;
		/// <summary>
		/// Selection captured by BeginUpdate(false); EndUpdate(false) reapplies it only when every
		/// node selected after the update matches one of these.
		/// </summary>
		private List<Node> savedSameSelection = null;
		/// <summary>
		/// Pane data that arrived while the inline label editor was open; it is applied when the
		/// edit is cancelled or another inline edit starts, and cleared after any rebuild.
		/// </summary>
		private LibraryPaneDO cachedDataDuringEdit = null;
		/// <summary>
		/// Row under the pointer or drag, also read by GetDropEffect as the drop target; a null
		/// value makes every drop effect None.
		/// </summary>
		private Node lastHoveredNode = null;
		/// <summary>
		/// Anchor for arrow-key moves and for Shift range selection; the tree build, clicks and
		/// HandleSelectionChange update it.
		/// </summary>
		private Node lastNodeSelected = null;
		/// <summary>
		/// Other end of a Shift range, set whenever the selection shrinks to exactly one node.
		/// </summary>
		private Node firstNodeSelected = null;
		/// <summary>
		/// Environment.TickCount taken when a drag first hovers a row, used for the one-second
		/// auto-expand in SetDragHoverNode; 0 when no row is hovered.
		/// </summary>
		private int hoverTickCounter = 0;
		/// <summary>
		/// While true, SendSelectionEvent does nothing, so a batch of IsSelected changes produces
		/// at most one broadcast afterwards.
		/// </summary>
		private bool ignoreSelectionChange = false;
		/// <summary>
		/// While true, OnDrawNode paints nothing; set between BeginUpdate and EndUpdate.
		/// </summary>
		private bool suspendDrawing = false;
		/// <summary>
		/// While true, expand and collapse handlers skip UpdateToggleStates, so a rebuild or a
		/// handler's own collapse work does not broadcast partial expansion state.
		/// </summary>
		private bool ignoreToggleEvent = false;
		/// <summary>
		/// Whether the last mouse press already changed the selection, so OnMouseClick can avoid
		/// repeating the change for a left click.
		/// </summary>
		private bool clickedNodeSelected = false;
		/// <summary>
		/// Scroll positions read by BeginUpdate and written back by EndUpdate, since clearing and
		/// refilling nodes moves the scrollbars.
		/// </summary>
		private int verticalScrollPosition = 0;
		private int horizontalScrollPosition = 0;
		private DragDropController dragHelper = null;

		/// <summary>
		/// Broadcasts the selected containers by type, sent by SendSelectionEvent.
		/// </summary>
		private AutoBroadcaster<LibraryPaneSelectionChangedEventArgs> SelectionEvent = new AutoBroadcaster<LibraryPaneSelectionChangedEventArgs>();
		/// <summary>
		/// Broadcasts the keys of every expanded header, library and set, sent by
		/// UpdateToggleStates.
		/// </summary>
		private AutoBroadcaster<LibraryPaneCategoryToggledEventArgs> ToggleEvent = new AutoBroadcaster<LibraryPaneCategoryToggledEventArgs>();
		private AutoBroadcaster<ShowFindPanelEventArgs> ShowFindPanelEvent = new AutoBroadcaster<ShowFindPanelEventArgs>();

		/// <summary>
		/// The selection last broadcast, or last taken as already known to the core; compared as a
		/// set, so order does not matter.
		/// </summary>
		private HashSet<Node> lastSelection = new HashSet<Node>();

		private DispatchID id = new DispatchID();

		/// <summary>
		/// One-shot delay before showing a clipped label as a tooltip; InitToolTips sets it to 500
		/// ms and the tick handler stops it.
		/// </summary>
		private System.Windows.Forms.Timer tooltipTimer = new System.Windows.Forms.Timer();
		private ToolTip tooltip = new ToolTip();

		private TypeAheadSelectionController typeAheadController = new TypeAheadSelectionController();
		
		/// <summary>
		/// OwnerDrawAll hands every row to the node's renderer through OnDrawNode, so the native
		/// lines, plus/minus buttons and check boxes are turned off here.
		/// </summary>
		public LibraryTreeView()
		{
			this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
			this.LabelEdit = false;
			this.ShowLines = false;
			this.ShowRootLines = false;
			this.ShowPlusMinus = false;
			this.CheckBoxes = false;
			this.FullRowSelect = true;
			this.Sorted = false;
			this.ItemHeight = 28;
			dragHelper = new DragDropController(this, SuitcaseResources.DragSets, true);

			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.DragLeave += new System.EventHandler(this.OnDragLeave);

			InitToolTips();
			InitializeComponent();
		}


		/// <summary>
		/// Must be called once before the pane answers selection, focus, container or inline-edit
		/// requests; calling it again replaces the listeners.
		/// </summary>
		public void RegisterEvents()
		{
			InlineEditListener = new AutoListener<InitiateInlineEditLibraryPaneEventArgs>(new AutoListener<InitiateInlineEditLibraryPaneEventArgs>.Callback(OnEditLibraryPaneEntry));

			GetSelectedFontContainersListener = new AutoListener<GetSelectedFontContainersEventArgs>(OnGetSelectedFontContainers);
			GetFocusedControlListener = new AutoListener<GetFocusedControlEventArgs>(OnGetFocusedControl);
			GetFontContainersListener = new AutoListener<GetFontContainersEventArgs>(OnGetFontContainers);
		}

        #region IDragEnabledControl Members
        /// <summary>
        /// Counts selected SetNodes whose data type is Set or Set_Application; a Set_System
        /// library, though built as a SetNode, is not counted.
        /// </summary>
        public int GetDragItemCount()
		{
			return GetSelectedSets().Where((Node node) => node.DataObject.Type == BaseDO.ContainerTypes.Set || node.DataObject.Type == BaseDO.ContainerTypes.Set_Application).Count();
		}

		/// <summary>
		/// A drag may start only when every selected node is a draggable set. For example, one
		/// library plus one set selected gives 1 draggable against 2 selected, so no drag.
		/// </summary>
		public bool AllowDrag(Point pt)
		{
			var selected = GetSelectedNodes(Nodes, true);
			return selected.Count > 0 && GetDragItemCount() == selected.Count;
		}

        #endregion

        /// <summary>
        /// Must run after construction; it hooks the collapse handlers and binds type-ahead
        /// keystrokes to TypeAheadController_OnSelectItemByPartialName.
        /// </summary>
        public void Init()
		{
			this.MinimumSize = new Size(200, 150);

			AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);
			BeforeCollapse += new TreeViewCancelEventHandler(OnBeforeCollapse);

            typeAheadController.Init(this);
            typeAheadController.OnSelectItemByPartialName += TypeAheadController_OnSelectItemByPartialName;
        }

        /// <summary>
        /// Does not force the inline editor closed, so data that arrives during a rename is cached
        /// and applied later.
        /// </summary>
        public void SetData(LibraryPaneDO paneData)
		{
			SetData(paneData, false);
		}

		/// <summary>
		/// Updates only item counts in place, without rebuilding nodes; the true arguments save the
		/// current selection and restore it afterwards.
		/// </summary>
		public void ApplyLibraryDelta(DataChangeRootDO data)
		{
			BeginUpdate(true);

			foreach (var change in data.Changes)
			{
				Node node = null;

				switch (change.Type)
				{
					case "libraryFontCount":
					{
						// Each lookup returns null unless exactly one node matches, and change
						// types not listed here leave node null, so such entries are skipped.
						node = FindLibraryNodeWithID(Nodes, change.ID);
						break;
					}
					case "setFontCount":
					{
						node = FindSetNodeWithID(Nodes, change.ID);
						break;
					}
					case "docTrackingSetFontCount":
					{
						node = FindTrackingSet(Nodes, change.TrackedSetID);
						break;
					}
				}

				if (node != null)
                {
					node.DataObject.ItemCount = change.Value;
				}
			}

			EndUpdate(true);
		}

		public bool IsEditControlActive
		{
			get
			{
				// TVM_GETEDITCONTROL returns the handle of the label edit box, which is nonzero
				// only while a label edit is in progress.
				return Win32.PInvoke.SendMessage(Handle, Win32.API.TVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero) != IntPtr.Zero;
			}
		}

		#region IDragEnabledControl Members
		/// <summary>
		/// Builds the drag payload from the same query handler that answers other panes, and
		/// returns null when neither sets nor smart searches are selected.
		/// </summary>
		public DragData GetDragDropData()
		{
			GetSelectedFontContainersEventArgs args = new GetSelectedFontContainersEventArgs();
			DragData data = null;
			OnGetSelectedFontContainers(this, args);

			if (args.SelectedSets.Count > 0 || args.SelectedSmartSearches.Count > 0)
			{
				data = new DragData();
				data.SmartSearches = args.SelectedSmartSearches;
				// Smart searches are passed as collected, but sets are narrowed to Set and
				// Set_Application, so libraries and system sets never travel in a drag.
				data.Sets = new HashSet<BaseDO>(args.SelectedSets.Where((BaseDO s) => s.Type == BaseDO.ContainerTypes.Set || s.Type == BaseDO.ContainerTypes.Set_Application));
			}

			return data;
		}

		/** Calculate if it is legal to drop the selected sets onto the targeted node. */
		public DragDropEffects GetDropEffect(Point pt, IDataObject draggedItems)
		{
			// A DragData with no fonts is a container drag judged against the hovered row; a font
			// drag depends on the target's CanAddFonts; any other payload counts only as a file
			// drop onto a row allowing files.
			var df = draggedItems as DragData;
			var dropTargetNode = lastHoveredNode;
			DragDropEffects effect = DragDropEffects.Move;
			BaseDO dropTargetDO = null;

			if (dropTargetNode == null)
				effect = DragDropEffects.None;
			else
				dropTargetDO = dropTargetNode.DataObject;

			if (effect != DragDropEffects.None && df != null)
			{
				bool isContainerDrag = df.Fonts.Count == 0;

				if (isContainerDrag)
				{
					ISet<BaseDO> sets = df.Sets;
					// GetDragDropEffect rejects drops onto the set itself or its subsets and
					// disallowed cross-library copies; it returns Copy otherwise, which the outer
					// default of Move may not survive.
					effect = GetDragDropEffect(sets, dropTargetNode);

					if (effect != DragDropEffects.None)
					{
						var tgtNode = dropTargetNode as LibraryNode;
						// A library target is compared by its own Key, any other target by the
						// library it belongs to.
						var dropTgtLibKey = tgtNode == null ? dropTargetDO._parentLibrary : tgtNode.Key;

						// With the copy modifier held, the effect becomes Copy before the per-set
						// checks, which can still turn it to None.
						if (effect != DragDropEffects.None && KeyboardUtils.ShouldCopy())
							effect = DragDropEffects.Copy;

						if (isContainerDrag)
							foreach (var setDO in sets)
							{
								if (effect == DragDropEffects.None)
									break;

								bool isPartentLibInDesination = dropTgtLibKey == setDO._parentLibrary;

								// Each set from another library needs both its own permission and
								// the target's permission, otherwise the whole drop is refused.
								if (!isPartentLibInDesination)
								{
									if (!setDO.CanCopyBetweenLibraries || !dropTargetDO.CanAddItemsFromOutsideLibrary)
                                    {
										effect = DragDropEffects.None;
									}
								}

								// Override the default move behavior if moving across libraries
								if (effect == DragDropEffects.Move && !isPartentLibInDesination && setDO.CanCopyBetweenLibraries && dropTargetDO.CanAddItemsFromOutsideLibrary)
                                {
									effect = DragDropEffects.Copy;
								}
							}
					}
				}
				else if (!dropTargetDO.CanAddFonts)
				{
					effect = DragDropEffects.None;
					// Even a target that refuses fonts accepts a copy when LimitToFontLocation is
					// nonzero and at least one dragged font has that exact location.
					int limitToLocation = dropTargetDO.LimitToFontLocation;

					if (limitToLocation != 0 && df.Fonts.Select(f => f.Location).Where(location => location == limitToLocation).Count() > 0)
						effect = DragDropEffects.Copy;
				}
				else
                {
					effect = DragDropEffects.Copy;
				}
			}
			else if (!draggedItems.GetDataPresent(DataFormats.FileDrop) || dropTargetDO == null)
				effect = DragDropEffects.None;
			else
				effect = dropTargetDO.CanAddFiles ? DragDropEffects.Copy : DragDropEffects.None;

			return effect;
		}
		#endregion

		/// <summary>
		/// The nodes to select are chosen by SelectAllTargetNodeMatcher from the current selection;
		/// selection events are held back while they are set, and one event is sent at the end.
		/// </summary>
		public void SelectAll()
		{
			List<Node> selectedNodes = FindTreeNodes(Nodes, new NodeSelectedMatcher(true));
			List<Node> targetNodes = FindTreeNodes(Nodes, new SelectAllTargetNodeMatcher(selectedNodes));

			ClearAllSelections(true);

			ignoreSelectionChange = true;
			foreach (var node in targetNodes) node.IsSelected = true;
			ignoreSelectionChange = false;

			SendSelectionEvent();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Refresh();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Refresh();
		}

		/// <summary>
		/// Base drawing is not called, so with OwnerDrawAll nothing is painted while drawing is
		/// suspended.
		/// </summary>
		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			if (suspendDrawing == false)
				(e.Node as Node).Renderer.Draw(e);
		}

		/// <summary>
		/// The tooltip timer restarts only when the pointer moved; a move consumed by the drag
		/// helper is not passed to the node.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var currNode = GetNodeAt(e.Location) as Node;

			ResetToolTipTimer();

			if (currNode == null)
			{
				if (lastHoveredNode != null)
					Invalidate();
			}
			else if (dragHelper.HandleMouseMove(e) == false)
			{
				Invalidate();
				currNode.OnMouseMove(e.Location);
			}

			// Hovering outside a drag clears any drag-over highlight, since isDragOver is false.
			SetLastHoveredNode(currNode, false);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Invalidate();
		}

		/// <summary>
		/// The hit node is taken before the base handler runs; pressing on an already selected row
		/// or on the disclosure icon leaves the selection unchanged here, and OnMouseClick decides
		/// once the click completes.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			var node = GetNodeAt(e.Location) as Node;

			base.OnMouseDown(e);

			if (node != null)
			{
				var currentlySelected = node.IsSelected;
				var discloseIconRect = NodeRenderer.GetDisclosureIconRect(node);
				bool onDisclosureIcon = discloseIconRect.Contains(e.Location);
				bool shouldChangeSelection = currentlySelected == false && onDisclosureIcon == false;

				ignoreSelectionChange = true;
				node.OnMouseButtonDown(e.Location);
				clickedNodeSelected = shouldChangeSelection;

				// If handling a press on the disclosure icon of a selected node left nothing
				// selected, the node is selected again.
				if (currentlySelected && onDisclosureIcon && GetSelectedNodes(Nodes, true).Count == 0)
					node.IsSelected = true;

				ignoreSelectionChange = false;

				if (shouldChangeSelection)
				{
					HandleSelectionChange(node);
                    lastNodeSelected = node;
                }
			}

			// Focus is taken on every press, including presses on empty space.
			Focus();
		}

		/// <summary>
		/// A left click off the icon on a row whose press did not change selection narrows the
		/// selection; for example, clicking one of three selected rows leaves only that one.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			var node = GetNodeAt(e.Location) as Node;

			base.OnMouseClick(e);

			if (node != null)
			{
				var discloseIconRect = NodeRenderer.GetDisclosureIconRect(node);

				node.OnMouseButtonUp(e.Location, e.Button);

				if ((!discloseIconRect.Contains(e.Location) && e.Button == MouseButtons.Left && !clickedNodeSelected) || (e.Button == MouseButtons.Right && clickedNodeSelected))
				{
					HandleSelectionChange(node);
					lastNodeSelected = node;
				}

				if (e.Button == MouseButtons.Right && node.HasContextualMenu)
				{
					node.IsSelected = true;
					// All three IDs are reset before one is set from the clicked node's type, so
					// the menu never holds IDs from an earlier right-click.
					contextMenu.LibraryID = 0;
					contextMenu.SetID = 0;
					contextMenu.SmartSearchID = 0;

					if (node is LibraryNode)
					{
						contextMenu.LibraryID = node.DataObject.ID;
					}
					else if (node is SetNode)
					{
						contextMenu.SetID = node.DataObject.ID;
					}
					else if (node is SmartSearchNode)
					{
						contextMenu.SmartSearchID = node.DataObject.ID;
					}
					contextMenu.Show(Cursor.Position);
				}
			}
			// Sent after every click; SendSelectionEvent itself drops it when the selection is
			// unchanged.
			SendSelectionEvent();
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnAfterLabelEdit(e);
			var editedNode = e.Node as Node;
			// A null label means the edit was cancelled and an empty one is treated the same; both
			// reapply the data cached during the edit, forcing past the open-editor check.
			bool editCancelled = e.Label == null || e.Label.Length == 0;

			if (editCancelled)
			{
				e.CancelEdit = true;
				SetData(cachedDataDuringEdit, true);
			}
			else
				RenameNode(editedNode, e.Label);

			// Label editing is turned back off after each edit, so only BeginEdit calls from F2 or
			// inline-edit requests open the editor.
			Indent = 0;
			LabelEdit = false;
		}

		protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
		{
			var node = e.Node as Node;

			base.OnBeforeCheck(e);

			// Cancel the check event if the item is not the same container type
			e.Cancel = IsNodeSelectable(node) == false;
		}

		/// <summary>
		/// Every expand repaints and, outside rebuilds, broadcasts the full expanded set.
		/// </summary>
		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);

			Refresh();

			if (ignoreToggleEvent == false)
				UpdateToggleStates();
		}

		/// <summary>
		/// Recursive over all descendants, expanded or not; returns true if any descendant at any
		/// depth was deselected.
		/// </summary>
		private bool DeselectChildren(Node parent)
		{
			var selectionChanged = false;

			foreach (Node child in parent.Nodes)
			{
				if (child.IsSelected)
				{
					child.IsSelected = false;
					selectionChanged = true;
				}

				if (child.Nodes.Count > 0)
				{
					var childChanged = DeselectChildren(child);

					if (!selectionChanged)
						selectionChanged = childChanged;
				}
			}

			return selectionChanged;
		}

		/// <summary>
		/// The flag is held for the duration so toggle handlers reached during this work neither
		/// broadcast nor re-enter; it is cleared before returning, so OnAfterCollapse still
		/// broadcasts.
		/// </summary>
		protected void OnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if (ignoreToggleEvent == false)
			{
				ignoreToggleEvent = true;
				var node = e.Node as Node;

				if (DeselectChildren(node))
				{
					// if the node was collapsed (meaning its children were the only nodes selected), and no other nodes are selected, we 
					// should select the parent.
					if (!OtherNodesSelected()) node.IsSelected = true;

					SendSelectionEvent();
				}
				ignoreToggleEvent = false;
			}
		}

		/// <summary>
		/// Counts every selected node in the tree, the collapsing node included.
		/// </summary>
		protected bool OtherNodesSelected()
		{
			var selectedNodes = GetSelectedNodes(Nodes, true);
			return selectedNodes.Count > 0;
		}

		protected void OnAfterCollapse(object sender, TreeViewEventArgs e)
		{
			if (ignoreToggleEvent == false)
				UpdateToggleStates();
		}

		/// <summary>
		/// Starts an inline rename of the library, set or smart search named by the request; an ID
		/// that matches no single node does nothing.
		/// </summary>
		protected void OnEditLibraryPaneEntry(object sender, InitiateInlineEditLibraryPaneEventArgs e)
		{
			Node node = null;

			// An open rename is ended first and the data kept meanwhile applied, so the new entry
			// is in the tree.
			if (IsEditControlActive)
			{
				GetFontContainerNodes(Nodes).Find(n => n.IsEditing).EndEdit(false);
				SetData(cachedDataDuringEdit, true);
			}

			switch (e.Data.Type)
			{
				case SingleEntryValueDO.ContainerType.Library:
					{
						node = FindLibraryNodeWithID(Nodes, e.Data.ID);
						break;
					}
				case SingleEntryValueDO.ContainerType.Set:
					{
						node = FindSetNodeWithID(Nodes, e.Data.ID);

						// A new set is revealed by expanding its parent so EnsureVisible and
						// BeginEdit act on a shown row.
						if (node != null && node.Parent.IsExpanded == false)
							node.Parent.Expand();
						break;
					}
				case SingleEntryValueDO.ContainerType.SmartSearch:
					{
						node = FindSmartSearchWithID(Nodes, e.Data.ID);
						break;
					}
			}

			if (node != null)
			{
				// Selection is replaced silently; no event is broadcast, and lastSelection is
				// updated directly afterwards.
				ignoreSelectionChange = true;
				ClearAllSelections(true);
				node.IsSelected = true;

				if (node is SmartSearchNode)
				{
					FireShowFindPanelEvent();
				}

				node.EnsureVisible();
				node.BeginEdit();
				ignoreSelectionChange = false;
				// The core selected the new entry itself, so it counts as the selection last sent.
				lastSelection = new HashSet<Node>(GetSelectedNodes(Nodes, true));
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// Native selection is always cancelled, so the control's built-in selected node never
			// changes and all selection lives in Node.IsSelected.
			e.Cancel = true;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			List<Node> selectedNodes = GetSelectedNodes(Nodes, true);

			switch (e.KeyCode)
			{
				case Keys.Delete:
                    {
                        // Deletion runs only when EnablementManager allows the Delete action.
                        if (EnablementManager.Instance.Enable(EnablementManager.Action.Delete))
                            UIEventHandlers.Delete();
                        break;
                    }
					
				case Keys.F2:
					{
						// F2 opens the editor only for exactly one selected node whose data allows
						// renaming.
						if (selectedNodes.Count == 1)
						{
							Node node = selectedNodes[0];

                            if (node.DataObject.CanRename)
                            {
                                node.BeginEdit();
                                break;
                            }
						}
						break;
					}
			}
		}

		/// <summary>
		/// Fonts and files go to the library or set under the drop point; an ID of 0 means no such
		/// target, and file drops then pass empty target lists.
		/// </summary>
		protected void OnDragDrop(object sender, DragEventArgs e)
		{
			string[] fileDrop = e.Data.GetData(DataFormats.FileDrop) as string[];
			DragData dragData = e.Data as DragData;
			Point localPoint = PointToClient(new Point(e.X, e.Y));
			Node target = GetNodeAt(localPoint) as Node;
			int targetLibraryID = 0;
			int targetSetID = 0;

			if (target is LibraryNode)
			{
				targetLibraryID = target.DataObject.ID;
			}
			else if (target is SetNode)
			{
				targetSetID = target.DataObject.ID;
			}

			if (fileDrop != null)
			{
				List<int> targetLibrary = new List<int>();
				List<int> targetSet = new List<int>();

				if (targetLibraryID != 0) targetLibrary.Add(targetLibraryID);
				if (targetSetID != 0) targetSet.Add(targetSetID);

				UICoreManager.Instance.AddFonts(fileDrop.ToList(), targetLibrary, targetSet, true);
			}
			else if (dragData != null)
			{
				bool copy = KeyboardUtils.ShouldCopy();

				if (dragData.Fonts.Count > 0)
				{
					// Dragged fonts onto a target
					List<int> fontIDs = dragData.Fonts.Select(f => f.ID).ToList();

					UICoreManager.Instance.DragDropFontsToContainer(fontIDs, targetLibraryID, targetSetID, copy);
				}
				else if (dragData.Sets.Count > 0 && target != null)
				{
					HandleDropSets(dragData, new List<Node>() { target }, copy);
				}
			}
			// Clears the drag-over highlight on the last hovered row while keeping it as the
			// hovered node.
			SetLastHoveredNode(lastHoveredNode, false);
		}

		protected void OnDragOver(object sender, DragEventArgs e)
		{
			// Within 10 pixels of the top or bottom edge the hover moves to the previous or next
			// visible row, and SetDragHoverNode's EnsureVisible then scrolls toward it; for
			// example, y = 5 over row R targets the row above R.
			Point pt = PointToClient(new Point(e.X, e.Y));
			TreeNode node = GetNodeAt(pt);

			if (node != null)
			{
				if (pt.Y < 10)
				{
					node = node.PrevVisibleNode;
				}
				else if (pt.Y > ClientRectangle.Bottom - 10)
				{
					node = node.NextVisibleNode;
				}
				SetDragHoverNode(node);
			}
		}

		protected void OnDragLeave(object sender, EventArgs e)
		{
			// Removes the drag-over highlight when the drag leaves the control.
			SetLastHoveredNode(lastHoveredNode, false);
		}

		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			bool processed = false;

			// Key-down messages go to the custom navigation first; the base handler sees the key
			// only when navigation did not handle it.
			if (m.Msg == Win32.API.WM_KEYDOWN)
			{
				Keys key = (Keys)m.WParam.ToInt32();
				processed = HandleKeyboardNavigation(key);
			}

			if (!processed)
			{
				processed = base.ProcessCmdKey(ref m, keyData);
			}
			return processed;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams p = base.CreateParams;
				p.Style = p.Style | 0x8080;
				return p;
			}
		}

		/// <summary>
		/// True as soon as one selected node is a DocTrackingSetNode.
		/// </summary>
		private bool IsDocTrackingSetSelected()
		{
			var nodes = GetSelectedNodes(Nodes, true);
			bool result = false;

			foreach (var node in nodes)
			{
				if (node is DocTrackingSetNode)
				{
					result = true;
					break;
				}
			}
			return result;
		}


        private void TypeAheadController_OnSelectItemByPartialName(string itemPartialName)
        {
			// Picks the first match in depth-first tree order and makes it the only selection,
			// then broadcasts.
			var itemMatcher = new VisibleNodePartialNameMatcher(itemPartialName);
			Node itemNode = FindTreeNodes(Nodes, itemMatcher).FirstOrDefault();

			if (itemNode != null)
            {
				ClearAllSelections(true);
				itemNode.IsSelected = true;
				itemNode.EnsureVisible();
				Refresh();
				SendSelectionEvent();
			}
        }

        /// <summary>
        /// The previous row's drag-over flag is cleared before the new one is set, so this method
        /// leaves at most one row highlighted.
        /// </summary>
        private void SetLastHoveredNode(Node hoverNode, bool isDragOver)
		{
			if (lastHoveredNode != null)
				lastHoveredNode.IsDragOver = false;

			if (hoverNode != null)
				hoverNode.IsDragOver = isDragOver;

			lastHoveredNode = hoverNode;
			Invalidate();
		}


		/// <summary>
		/// Broadcasts only when the selected set differs from lastSelection; each node is filed
		/// under the first type test it passes, tested in this order.
		/// </summary>
		private void SendSelectionEvent()
		{
			if (ignoreSelectionChange == false)
			{
				HashSet<Node> newSelection = new HashSet<Node>(GetSelectedNodes(Nodes, true));

				if (newSelection.SetEquals(lastSelection) == false)
                {
					LibraryPaneSelectionChangedEventArgs selection = new LibraryPaneSelectionChangedEventArgs();

					foreach (var node in newSelection)
					{
						if (node is DocTrackingSetNode)
						{
							selection.SelectedDocTrackingSets.Add(node.DataObject);
						}
						else if (node is SmartSearchNode)
						{
							selection.SelectedSmartSearches.Add(node.DataObject);
						}
						else if (node is LibraryNode)
						{
							selection.SelectedLibraries.Add(node.DataObject);
						}
						else if (node is SetNode)
						{
							selection.SelectedSets.Add(node.DataObject);
						}
					}

					SelectionEvent.OnEvent(this, selection);
					lastSelection = newSelection;
				}
			}
		}

		/// <summary>
		/// Hovering the same row for over 1000 ms expands it and restarts the count. For example,
		/// entering at tick 5000 and still hovering at 6100 gives 1100, so the row expands and the
		/// count restarts at 6100.
		/// </summary>
		private void SetDragHoverNode(TreeNode node)
		{
			if (node != null)
			{
				if (lastHoveredNode != node)
				{
					hoverTickCounter = Environment.TickCount;
				}
				else
				{
					int tickDiff = Environment.TickCount - hoverTickCounter;

					if (tickDiff > 1000)
					{
						node.Expand();
						hoverTickCounter = Environment.TickCount;
					}
				}
				node.EnsureVisible();
				Refresh();
			}
			else
			{
				hoverTickCounter = 0;
			}
			SetLastHoveredNode(node as Node, true);
		}

		/// <summary>
		/// Library and set renames go to the core only; the smart search branch also updates the
		/// local display name before SendSelectionEvent.
		/// </summary>
		private void RenameNode(Node node, string name)
		{
			LibraryNode libNode = node as LibraryNode;
			SmartSearchNode searchNode = node as SmartSearchNode;
			SetNode setNode = node as SetNode;

			if (libNode != null)
			{
				UICoreManager.Instance.RenameLibrary(libNode.DataObject.ID, name);
			}
			else if (searchNode != null)
			{
				UICoreManager.Instance.RenameSmartSearch(searchNode.DataObject.ID, name);
				searchNode.DataObject.DisplayName = name;
				SendSelectionEvent();
			}
			else if (setNode != null)
			{
				UICoreManager.Instance.RenameSet(setNode.DataObject.ID, name);
			}
		}

		/// <summary>
		/// Sends the full list of expanded header, library and set keys, not only the change; other
		/// node types are left out.
		/// </summary>
		private void UpdateToggleStates()
		{
			List<Node> expandedNodes = GetExpandedNodes(Nodes);
			LibraryPaneCategoryToggledEventArgs toggle = new LibraryPaneCategoryToggledEventArgs();

			foreach (var item in expandedNodes)
			{
				GroupHeaderNode groupHeaderNode = item as GroupHeaderNode;

				if (groupHeaderNode != null)
				{
					toggle.ExpandedItems.Add(groupHeaderNode.Key);
				}
				else
				{
					LibraryNode libraryNode = item as LibraryNode;

					if (libraryNode != null)
					{
						toggle.ExpandedItems.Add(libraryNode.Key);
					}
					else
					{
						SetNode setNode = item as SetNode;

						if (setNode != null)
						{
							toggle.ExpandedItems.Add(setNode.Key);
						}
					}
				}
			}
			ToggleEvent.OnEvent(this, toggle);
		}

		/// <summary>
		/// The flag is set to the argument and then restored to its earlier value, so this nests
		/// inside callers that have already set it.
		/// </summary>
		private void ClearAllSelections(bool suppressSelectionEvent)
		{
			var selectedNodes = GetSelectedNodes(Nodes, true);
			var origIgnoreSelChange = ignoreSelectionChange;

			ignoreSelectionChange = suppressSelectionEvent;
			selectedNodes.ForEach(node => node.IsSelected = false);
			ignoreSelectionChange = origIgnoreSelChange;
		}

		/// <summary>
		/// With selected false it returns the unselected nodes instead.
		/// </summary>
		private List<Node> GetSelectedNodes(TreeNodeCollection nodeCollection, bool selected)
		{
			return FindTreeNodes(nodeCollection, new NodeSelectedMatcher(selected));
		}

		private List<Node> GetExpandedNodes(TreeNodeCollection nodeCollection)
		{
			return FindTreeNodes(nodeCollection, new NodeExpandedMatcher(true));
		}

		private List<Node> GetFontContainerNodes(TreeNodeCollection nodeCollection)
		{
			return FindTreeNodes(nodeCollection, new NodeFontContainerTypeMatcher());
		}

		/// <summary>
		/// Walks depth-first, each parent before its children, including children of collapsed
		/// nodes; null arguments give an empty list.
		/// </summary>
		private List<Node> FindTreeNodes(TreeNodeCollection nodeCollection, INodeMatcher matcher)
		{
			List<Node> foundNodes = new List<Node>();

			FindTreeNodes(nodeCollection, matcher, foundNodes);
			return foundNodes;
		}

		private void FindTreeNodes(TreeNodeCollection nodeCollection, INodeMatcher matcher, List<Node> foundNodes)
		{
			if (nodeCollection != null && matcher != null && foundNodes != null)
			{
				foreach (var item in nodeCollection)
				{
					var node = item as Node;

					if (matcher.Matches(node))
					{
						foundNodes.Add(node);
					}
					FindTreeNodes(node.Nodes, matcher, foundNodes);
				}
			}
		}

		/// <summary>
		/// The id parameter is not read here; the matcher alone decides, and null is returned
		/// unless exactly one node matches.
		/// </summary>
		private Node FindNodeWithID(TreeNodeCollection nodes, int id, INodeMatcher matcher)
		{
			Node foundNode = null;
			var foundNodes = FindTreeNodes(nodes, matcher);

			if (foundNodes.Count == 1)
			{
				foundNode = foundNodes[0];
			}
			return foundNode;
		}

		private Node FindLibraryNodeWithID(TreeNodeCollection nodeCollection, int id)
		{
			return FindNodeWithID(nodeCollection, id, new NodeTypeIDMatcher<LibraryNode>(id));
		}

		private Node FindSetNodeWithID(TreeNodeCollection nodeCollection, int id)
		{
			return FindNodeWithID(nodeCollection, id, new NodeTypeIDMatcher<SetNode>(id));
		}

		/// <summary>
		/// Same exactly-one-match rule as FindNodeWithID, keyed by the tracking set's string ID.
		/// </summary>
		private Node FindTrackingSet(TreeNodeCollection nodeCollection, string trackingSetID)
		{
			Node foundNode = null;
			var foundNodes = FindTreeNodes(nodeCollection, new TrackingSetMatcher(trackingSetID));

			if (foundNodes.Count == 1)
			{
				foundNode = foundNodes[0];
			}
			return foundNode;
		}

		private Node FindSmartSearchWithID(TreeNodeCollection nodeCollection, int id)
		{
			return FindNodeWithID(nodeCollection, id, new NodeTypeIDMatcher<SmartSearchNode>(id));
			
		}

		/// <summary>
		/// Children are added in a fixed order: libraries, then smart searches, then document
		/// tracking sets. Libraries of type Set_System are built as SetNodes. lastNodeSelected ends
		/// as the last selected node in that order.
		/// </summary>
		private void SetCategoryNodes(LibraryPaneDO data, CategoryDO categoryDataObject, GroupHeaderNode categoryNode)
		{
			var libraries = data.GetLibraries(categoryDataObject.Key);
			var searches = data.GetSmartSearches(categoryDataObject.Key);
			var docTrackingSets = data.GetDocTrackingSets(categoryDataObject.Key);

			foreach (var library in libraries)
			{
				Node node;

				if (library.Type == BaseDO.ContainerTypes.Set_System)
					node = new SetNode(library);
				else
					node = new LibraryNode(library);

				if (library.IsExpanded)
				{
					node.Expand();
				}
				node.IsSelected = library.Selected;
				SetChildSets(data, library, node);
				categoryNode.Nodes.Add(node);

				if (node.IsSelected)
					lastNodeSelected = node;
			}

			foreach (FontContainerDO search in searches)
			{
				SmartSearchNode node = new SmartSearchNode(search);

				categoryNode.Nodes.Add(node);
				node.IsSelected = search.Selected;

				if (node.IsSelected)
					lastNodeSelected = node;
			}

			foreach (FontContainerDO docTrackingSet in docTrackingSets)
			{
				DocTrackingSetNode node = new DocTrackingSetNode(docTrackingSet);

				categoryNode.Nodes.Add(node);
				node.IsSelected = docTrackingSet.Selected;

				if (node.IsSelected)
					lastNodeSelected = node;
			}
		}

		/// <summary>
		/// Recursive: each set's own subsets are built before the set is added to its parent.
		/// </summary>
		private void SetChildSets(LibraryPaneDO data, FontContainerDO parentData, Node parentNode)
		{
			if (parentData != null && parentData.Children.Count > 0)
			{
				List<FontContainerDO> sets = data.GetSets(parentData.Children);

				foreach (var set in sets)
				{
					SetNode node = new SetNode(set);

					SetChildSets(data, set, node);
					parentNode.Nodes.Add(node);
					if (set.IsExpanded)
					{
						node.Expand();
					}

					// A set's stored selection is copied only when parentNode reports itself
					// expanded at this point; otherwise the set is built unselected.
					if (parentNode.IsExpanded)
						node.IsSelected = set.Selected;

					if (node.IsSelected)
						lastNodeSelected = node;
				}
			}
		}

		/// <summary>
		/// Answers the selected-containers query by appending to the caller's lists; headers and
		/// other node types are skipped, and DocTrackingSetNode is tested first.
		/// </summary>
		private void OnGetSelectedFontContainers(object sender, GetSelectedFontContainersEventArgs e)
		{
			foreach (var node in GetSelectedNodes(Nodes, true))
			{
				if (node is DocTrackingSetNode)
				{
					e.SelectedDocTrackingSets.Add(node.DataObject);
				}
				else if (node is LibraryNode)
				{
					e.SelectedLibraries.Add(node.DataObject);
				}
				else if (node is SetNode)
				{
					e.SelectedSets.Add(node.DataObject);
				}
				else if (node is SmartSearchNode)
				{
					e.SelectedSmartSearches.Add(node.DataObject);
				}
			}
		}

		/// <summary>
		/// Lists all container nodes regardless of selection, filing only library, set and smart
		/// search nodes.
		/// </summary>
		private void OnGetFontContainers(object sender, GetFontContainersEventArgs e)
		{
			foreach (var node in GetFontContainerNodes(Nodes))
			{
				if (node is LibraryNode)
				{
					e.Libraries.Add(node.DataObject);
				}
				else if (node is SetNode)
				{
					e.Sets.Add(node.DataObject);
				}
				else if (node is SmartSearchNode)
				{
					e.SmartSearches.Add(node.DataObject);
				}
			}
		}

		private void contextMenu_Opening(object sender, CancelEventArgs e)
		{
			// The smart search edit item depends on SelectionManager's selection, not on this
			// tree's nodes.
			editSmartSearch.Visible = SelectionManager.Instance.SelectedSmartSearches.Count > 0;
        }

		private void OnGetFocusedControl(object sender, GetFocusedControlEventArgs e)
		{
			// Claims focus for the library pane when this control or a child, such as the label
			// editor, has it.
			if (Focused || ContainsFocus) e.FocusedControl = FocusedControlEnum.LibraryPane;
		}

		#region Drawing cleanup
		/// <summary>
		/// Must be paired with the private EndUpdate(bool); the argument chooses which saved
		/// selection EndUpdate will use.
		/// </summary>
		private void BeginUpdate(bool preserveSelection)
		{
			suspendDrawing = true;
			ignoreToggleEvent = true;
			BeginUpdate();
			SuspendLayout();
			horizontalScrollPosition = Win32.PInvoke.GetScrollPos(this.Handle, Win32.API.SB_HORZ);
			verticalScrollPosition = Win32.PInvoke.GetScrollPos(this.Handle, Win32.API.SB_VERT);

			if (preserveSelection)
				SaveSelectionState();
			else
				savedSameSelection = GetSelectedNodes(Nodes, true);
		}

		private void SaveSelectionState()
		{
			savedSelection = GetSelectedNodes(Nodes, true);
		}

		/// <summary>
		/// Nodes are matched by GetHashCode value against the saved ones; if none match, the
		/// current selection is kept.
		/// </summary>
		private void RestoreSelectionState(List<Node> selection)
		{
			if (selection != null && selection.Count > 0)
			{
				var nodeHashCodesMatcher = new NodeHashCodesMatcher(new HashSet<int>(selection.Select(n => n.GetHashCode())));
				var foundNodes = FindTreeNodes(Nodes, nodeHashCodesMatcher);

				if (foundNodes.Count > 0)
				{
					ignoreSelectionChange = true;
					ClearAllSelections(true);
					foreach (var node in foundNodes) node.IsSelected = true;
					ignoreSelectionChange = false;
				}
				selection = null;
			}
		}

		/// <summary>
		/// Scroll positions are written back after native updating resumes, with only the vertical
		/// call asking for a redraw.
		/// </summary>
		private void EndUpdate(bool restoreSelection)
		{
			ResumeLayout();
			EndUpdate();
			suspendDrawing = false;
			ignoreToggleEvent = false;
			Win32.PInvoke.SetScrollPos(Handle, Win32.API.SB_HORZ, horizontalScrollPosition, false);
			Win32.PInvoke.SetScrollPos(Handle, Win32.API.SB_VERT, verticalScrollPosition, true);

			if (restoreSelection)
				RestoreSelectionState(savedSelection);
			else
			{
				// Example: saved {A, B} and now {A} gives a match, so {A, B} is restored; now {A,
				// C} keeps the new selection, and an empty selection also counts as a match.
				var selectedNodesMatcher = new NodeHashCodesMatcher(new HashSet<int>(savedSameSelection.Select(n => n.GetHashCode())));
				bool allTheSame = true;

				foreach (var node in GetSelectedNodes(Nodes, true))
				{
					if (selectedNodesMatcher.Matches(node) == false)
					{
						allTheSame = false;
						break;
					}
				}

				if (allTheSame == true)
					RestoreSelectionState(savedSameSelection);
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds only when the control is alive, data is non-null and no label edit is open
		/// unless exitInlineEditMode is true; otherwise the data is cached for later.
		/// </summary>
		private void SetData(LibraryPaneDO paneData, bool exitInlineEditMode)
		{
			if (IsDisposed == false && (IsEditControlActive == false || exitInlineEditMode) && paneData != null)
			{
				BeginUpdate(false);
				// All nodes are replaced, so node references held from before, such as
				// lastHoveredNode, no longer belong to the tree.
				Nodes.Clear();

				foreach (var category in paneData.Categories)
				{
					GroupHeaderNode groupHeaderNode = new GroupHeaderNode(category);

					SetCategoryNodes(paneData, category, groupHeaderNode);
					Nodes.Add(groupHeaderNode);

					// A header is expanded after its children have been added.
					if (category.IsExpanded)
						groupHeaderNode.Expand();
				}
				cachedDataDuringEdit = null;
				EndUpdate(false);
				// The selection in the core's data is the one it holds, as if sent from here.
				lastSelection = new HashSet<Node>(GetSelectedNodes(Nodes, true));
			}
			else
				cachedDataDuringEdit = paneData;
		}

		/// <summary>
		/// Keeps only SetNodes, so libraries, smart searches and headers are dropped.
		/// </summary>
		private IList<Node> GetSelectedSets()
		{
			var selectedNodes = GetSelectedNodes(Nodes, true);
			List<Node> selectedSets = new List<Node>();

			if (selectedNodes != null)
			{
				foreach (var node in selectedNodes)
				{
					if (node is SetNode)
					{
						selectedSets.Add(node);
					}
				}
			}
			return selectedSets;
		}

		/// <summary>
		/// Do not select library nodes if doc tracking sets are selected,
		/// nor allow doc tracking set selection if regular library nodes are selected
		/// </summary>
		/// <param name="node"></param>
		private bool IsNodeSelectable(Node node)
		{
			// Anything selectable may join an empty selection; otherwise document tracking sets
			// and other nodes never mix. For example, with a tracking set selected, a library
			// returns false.
			bool result = false;

			if (node != null)
			{
				bool isDocSetNode = node is DocTrackingSetNode;
				bool isADocSetSelected = IsDocTrackingSetSelected();
				int selectedNodesCount = GetSelectedNodes(Nodes, true).Count;

				result = node.DataObject.Selectable && (selectedNodesCount == 0 || ((!isDocSetNode && !isADocSetSelected) || ((isDocSetNode && isADocSetSelected))));
			}
			return result;
		}

		/** Selects nodes from firstNode to secondNode and every node in between. */
		private void SelectNodeRange(Node node1, Node node2)
		{
			// The upper row by Bounds.Y starts the walk through visible rows only; unselectable
			// rows are skipped, but the end row is selected unconditionally.
			if (node1 != null && node2 != null)
			{
				var firstNode = (node1.Bounds.Y < node2.Bounds.Y) ? node1 : node2;
				var lastNode = firstNode == node1 ? node2 : node1;
				var currentNode = firstNode;

				ignoreSelectionChange = true;
				while (currentNode != null && currentNode != lastNode)
				{
					if (IsNodeSelectable(currentNode))
						currentNode.IsSelected = true;

					currentNode = currentNode.NextVisibleNode as Node;
				}
				lastNode.IsSelected = true;
				ignoreSelectionChange = false;
			}
		}

		private void HandleRangeSelection(Node selectedNode)
		{
			// The range runs from the given node to firstNodeSelected; nothing happens until an
			// anchor exists.
			if (firstNodeSelected != null && selectedNode != null)
			{
				SelectNodeRange(selectedNode, firstNodeSelected);
			}
		}

		private SetNode FindParentSetByID(SetNode set, int id)
		{
			// Checks ancestors only, not the set itself, and stops at the first parent that is not
			// a SetNode.
			SetNode foundSet = null;

			if (set != null)
			{
				var cSet = set.Parent as SetNode;

				while (cSet != null)
				{
					if (cSet.DataObject.ID == id)
					{
						foundSet = cSet;
						break;
					}
					cSet = cSet.Parent as SetNode;
				}
			}

			return foundSet;
		}
		
		private DragDropEffects GetDragDropEffect(ISet<BaseDO> sets, Node dropTargetNode)
		{
			// Only set targets are checked; library and other targets return Copy, which
			// GetDropEffect refines.
			DragDropEffects result = DragDropEffects.Copy;

			// A target must be specified
			if (dropTargetNode != null)
			{
				if (dropTargetNode.DataObject.Type == BaseDO.ContainerTypes.Set || dropTargetNode.DataObject.Type == BaseDO.ContainerTypes.Set_Application)
				{
					foreach (BaseDO setDO in sets)
					{
						// Example: dragging set 7 onto one of its own subsets finds 7 among the
						// target's parents and gives None.
						if (setDO.ID == dropTargetNode.DataObject.ID ||								// don't drop onto yourself
							FindParentSetByID(dropTargetNode as SetNode, setDO.ID) != null ||		// don't drop into your own subsets
							!CanCopySetToOtherLibrary(setDO, dropTargetNode))						// can't copy this type of set to another library
						{
							result = DragDropEffects.None;
							break;
						}
					}
				}
			}
			return result;
		}

		private bool CanCopySetToOtherLibrary(BaseDO set, Node dropTargetNode)
		{
			// True when the set has no library, the target's library is unknown or the same; only
			// a different library defers to CanCopyBetweenLibraries.
			bool result = true;

			SetNode dropTargetNodeAsSetNode = dropTargetNode as SetNode;
            LibraryNode dropTargetNodeAsLibraryNode = dropTargetNode as LibraryNode;

			FontContainerDO setsLibrary = set.ParentLibrary;

            if (setsLibrary != null)
            {
                BaseDO parentLibrary = dropTargetNodeAsLibraryNode?.DataObject;

                /* ... and override assumption if the target node is actually a SetNode since it *could* belong to a different library*/
                if (dropTargetNodeAsSetNode != null)
                    parentLibrary = dropTargetNodeAsSetNode.DataObject.ParentLibrary;

                if (parentLibrary != null && parentLibrary.ID != setsLibrary.ID)
                   result = set.CanCopyBetweenLibraries;
            }
            return result;
        }
 
		private void HandleSelectionChange(Node node)
		{
			// Without Ctrl, the node replaces the selection; with Ctrl, existing selections are
			// left as they are. With Shift, the anchor is reselected and the range to
			// firstNodeSelected is added, subject to IsNodeSelectable.
			if (node.IsSelectable)
			{
				bool shiftDown = (ModifierKeys & Keys.Shift) != 0;
				bool ctrlDown = (ModifierKeys & Keys.Control) != 0;

				ignoreSelectionChange = true;

				if (ctrlDown == false)
				{
					ClearAllSelections(true);

					node.IsSelected = true;
					node.EnsureVisible();
				}

				if (shiftDown)
				{
					if (lastNodeSelected != null)
					{
						lastNodeSelected.IsSelected = true;
					}

					if (IsNodeSelectable(node))
					{
						HandleRangeSelection(node);
					}
				}

				// A node that ended unselected stops being the anchor; a plain or Shift selection
				// makes it the anchor.
				if (node.IsSelected == false && lastNodeSelected == node)
				{
					lastNodeSelected = null;
				}
				else if (!ctrlDown)
				{
					lastNodeSelected = node;
				}

				// A single resulting selection makes this node the far end for later Shift ranges.
				if (GetSelectedNodes(Nodes, true).Count == 1)
				{
					firstNodeSelected = node;
				}

				ignoreSelectionChange = false;
			}
		}

		/// <summary>
		/// Sets with no parent library count as belonging, so an empty collection gives true.
		/// </summary>
		private bool SetsBelongToLibrary(ISet<BaseDO> sets, int libraryID)
		{
			bool result = true;

			foreach (var set in sets)
			{
				if (set.ParentLibrary != null && set.ParentLibrary.ID != libraryID)
				{
					result = false;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Example: parent libraries 3, 3 and none give true; 3 and 5 give false. A library ID of 0
		/// is read as not yet chosen.
		/// </summary>
		private bool SetsBelongToSameLibrary(ISet<BaseDO> sets)
		{
			bool result = true;
			int libraryID = 0;

			foreach (var set in sets)
			{
				// The first set with a parent library sets the library ID to compare against; a
				// set with no parent library is skipped.
				if (libraryID == 0 && set.ParentLibrary != null)
				{
					libraryID = set.ParentLibrary.ID;
				}

				if (set.ParentLibrary != null && libraryID != set.ParentLibrary.ID)
				{
					result = false;
					break;
				}
			}
			return result;
		}

		private void HandleDropSets(DragData data, IList<Node> targetNodes, bool forceCopy)
		{
			// setIDs is taken before the loop, so the target added to the set collection below is
			// not among the IDs sent.
			bool copy = true;
			List<int> setIDs = new List<int>(data.Sets.Select(s => s.ID));

			foreach (var node in targetNodes)
			{
				if (node is LibraryNode)
				{
					// Dropping on a library moves the sets only when all of them already belong to
					// it and the copy key is not held.
					copy = forceCopy || SetsBelongToLibrary(data.Sets, node.DataObject.ID) == false;
					UICoreManager.Instance.CopySetsToLibrary(node.DataObject.ID, setIDs, copy);
				}
				else
				{
					// This is the same collection as data.Sets, so the target is added to the
					// dragged payload before comparing libraries. Example: dragged sets and target
					// all in library 3 gives a move; any in 5 gives a copy.
					ISet<BaseDO> sets = data.Sets;
					sets.Add(node.DataObject);
					copy = forceCopy || SetsBelongToSameLibrary(sets) == false;
					UICoreManager.Instance.CopySetsToSet(node.DataObject.ID, setIDs, copy);
				}
			}
		}

		private bool HandleKeyboardNavigation(Keys key)
		{
			Node newSelectedNode = null;
			List<Node> selectedNodes = GetSelectedNodes(Nodes, true);
			bool handled = false;

            // Navigation keys act only when something is already selected and no label edit is
            // open; Left and Right leave handled false, so the base handler still sees them.
            if (IsEditControlActive == false)
			{
				switch (key)
				{
					case Keys.Left:
						{
							if (selectedNodes.Count > 0)
							{
								selectedNodes.ForEach(node => node.Collapse(true));
								selectedNodes.ForEach(node =>
								{
									// Collapsing can hide selected descendants, which are
									// deselected so no hidden row stays selected.
									if (node.IsVisible == false)
										node.IsSelected = false;
								});
							}
							break;
						}
					case Keys.Right:
						{
							if (selectedNodes.Count > 0)
							{
								selectedNodes.ForEach(node => node.Expand());
							}
							break;
						}
					case Keys.Up:
						{
							if (selectedNodes.Count > 0)
							{
								// Up and Down move from lastNodeSelected, or from a selected node
								// when it is not set; unselectable rows such as headers
								// are skipped.
								newSelectedNode = (lastNodeSelected ?? selectedNodes[0]).PrevVisibleNode as Node;

								while (newSelectedNode != null && !newSelectedNode.DataObject.Selectable)
									newSelectedNode = newSelectedNode.PrevVisibleNode as Node;
							}
							break;
						}
					case Keys.Down:
						{
							if (selectedNodes.Count > 0)
							{
								newSelectedNode = (lastNodeSelected ?? selectedNodes[selectedNodes.Count - 1]).NextVisibleNode as Node;

								while (newSelectedNode != null && !newSelectedNode.DataObject.Selectable)
									newSelectedNode = newSelectedNode.NextVisibleNode as Node;
							}
							break;
						}
					case Keys.Home:
						{
							if (selectedNodes.Count > 0)
							{
								newSelectedNode = Nodes[0] as Node;

								while (newSelectedNode != null && !newSelectedNode.DataObject.Selectable)
									newSelectedNode = newSelectedNode.NextVisibleNode as Node;
							}
							break;
						}
					case Keys.End:
						{
							if (selectedNodes.Count > 0)
							{
								// End scans forward from the first selected row and keeps the last
								// selectable visible row it passes.
								newSelectedNode = selectedNodes[0].NextVisibleNode as Node;
								var lastSelectable = newSelectedNode;

								while (newSelectedNode != null)
								{
									if (newSelectedNode.DataObject.Selectable)
										lastSelectable = newSelectedNode;
									newSelectedNode = newSelectedNode.NextVisibleNode as Node;
								}
								newSelectedNode = lastSelectable;
							}
							break;
						}
				}
			}

			if (IsEditControlActive && key == Keys.A && (ModifierKeys & Keys.Control) != 0)
			{
				// EM_SETSEL with start 0 and end -1 selects all text in the label editor.
				var editControl = Win32.PInvoke.SendMessage(Handle, Win32.API.TVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
				Win32.PInvoke.SendMessage(editControl, Win32.API.EM_SETSEL, IntPtr.Zero, (IntPtr)(-1));
				handled = true;
			}

			// Command keys are handled here
			if (newSelectedNode != null)
			{
				HandleSelectionChange(newSelectedNode);
				SendSelectionEvent();
				handled = true;

				Refresh();
			}

			return handled;
		}

		private void InitToolTips()
		{
			// A clipped label appears after the pointer rests 500 ms.
			tooltipTimer.Interval = 500;
			tooltipTimer.Tick += new EventHandler(TooltipTimer_Tick);
			tooltip.ShowAlways = true;
		}

		/// <summary>
		/// The timer is stopped first, so each rest shows at most one tooltip; the tooltip appears
		/// only for clipped labels when no edit is open.
		/// </summary>
		private void TooltipTimer_Tick(object sender, EventArgs e)
		{
			Point mouseLoc = PointToClient(System.Windows.Forms.Cursor.Position);
			TreeNode hitNode = GetNodeAt(mouseLoc);

			tooltipTimer.Stop();

			if (hitNode != null && 
				NodeRenderer.IsLabelClipped(hitNode) == true && IsEditControlActive == false)
			{
				Rectangle nodeRect = NodeRenderer.GetTextRect(hitNode);
				const int TOOLTIP_Y_OFFSET = 4;

				// The shown position is kept in Tag so ResetToolTipTimer can tell whether the
				// pointer has moved since.
				tooltip.Tag = mouseLoc;
				tooltip.Show(hitNode.Text, this, nodeRect.Left, nodeRect.Top + TOOLTIP_Y_OFFSET);
			}
		}

		private void FireShowFindPanelEvent()
		{
			ShowFindPanelEventArgs findPanelArgs = new ShowFindPanelEventArgs();

			findPanelArgs.Show = true;
			findPanelArgs.FindMode = FindMode.SmartSearchCriteriaVisible;
			this.ShowFindPanelEvent.OnEvent(this, findPanelArgs);

			// Pending window messages are processed before the caller continues to EnsureVisible
			// and BeginEdit.
			Application.DoEvents();
		}

		private void ResetToolTipTimer()
		{
			// With no stored position, the nullable comparison is always unequal, so the timer
			// restarts; the tooltip is hidden only when the pointer has left the spot it was shown
			// at.
			Point? tooltipLoc = tooltip.Tag as Point?;
			Point newLoc = PointToClient(System.Windows.Forms.Cursor.Position);

			if(tooltipLoc != newLoc)
            {
				tooltip.Hide(this);
				tooltipTimer.Reset();
			}
		}

		/// <summary>
		/// Hidden to prevent use of the base selection
		/// </summary>
		private new TreeNode SelectedNode
		{
			get
			{
				// Any read or write raises NotSupportedException; selection is read through
				// GetSelectedNodes instead.
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
