using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using Suitcase.BaseControls;
using Suitcase.Utils;
using Suitcase.Properties;
using Suitcase.DataObjects.FontPane;
using Suitcase.DataObjects;
using Win32;

namespace Suitcase.FontPane.TileView
{
	// implements the tile view in the font pane
	public partial class TileView : TileViewBase, IDragEnabledControl
	{
		// windows message sent when a key is pressed
		const int WM_KEYDOWN = 0x0100;

		// caches items by item ID - needed in column views for outputting the selected state
		IDictionary<int, TileViewItem> cachedItemLookup = new Dictionary<int, TileViewItem>();

		// handles drag operations
		DragDropController dragController;

		// helps select the first item that starts with the typed text
		TypeAheadSelectionController typeAheadController = new TypeAheadSelectionController();

		// the 'empty drop a font file here' display
		FontPaneEmptyState emptyStatePanel = new FontPaneEmptyState();

		// style and render the document details panel
		TrackedDocumentDetailsPanel docDetailsPanel;
		
		// style and render the font details panel
		FontDetailsPanel fontDetailsPanel;

		// editing has been suspended while make the many changes required for the new library
		bool suspendPainting = false;

		// we've received a library pane selection changed event and have not yet received
		// new data.  The client needs to scroll to the top of the list after it received 
		// this new data
		bool libraryPaneSelectionPending = true;

    // One shot timer for scrolling when dragging to an item that is partially displayed at the top or bottom
    System.Windows.Forms.Timer dragSelectionTimer = new System.Windows.Forms.Timer();

    // We throttle the calls to the font service when scrolling thru the list as the font info panel is open
    System.Windows.Forms.Timer getFontInfoTimer = new System.Windows.Forms.Timer();

    // event that is fired when the selection changes -- view updates font properties, etc. in its handler
    FontSelectionChangedEvent SelectionEvent = new FontSelectionChangedEvent();

    // allows us to know what the currently focused control is 
    GetFocusedControlEvent GetFocusedControlEvent = new GetFocusedControlEvent();

    // allows us to determine which context menu should be used 
    GetContextMenuItemTargetEvent GetContextMenuItemTargetEvent = new GetContextMenuItemTargetEvent();

    // fonts data (or the document pane data) that we'll set once we receive an expansion update
    FontPaneDO pendingData = null;

    // data associated with the current expansion request
    string expansionSendDate = null;

    // we listen for these events
    AutoListener<LibraryPaneSelectionChangedEventArgs> LibraryPaneSelectionChangedListener;
    AutoListener<FontInfoUpdatedEventArgs> FontInfoUpdatedEventListener;
    AutoListener<PreviewActivationCompleteEventArgs> PreviewActivationCompleteEventListener;
    AutoListener<GetSelectedFontsEventArgs> SelectedFontsListener;
    AutoListener<GetSelectedTrackedDocumentsEventArgs> SelectedDocsListener;
    AutoListener<GetFocusedControlEventArgs> FocusedControlListener;
    AutoListener<ShowInfoPanelEventArgs> ShowFontInfoListener;
    AutoListener<PreviewConfigChangedEventArgs> PreviewConfigChangedListener;
    AutoListener<UpdatePreviewStringEventArgs> PreviewStringUpdatedListener;
    AutoListener<GetFontPaneFontsEventArgs> GetFontPaneFontsListener;
    AutoListener<FamilyExpansionsUpdatedEventArgs> FamilyExpansionsUpdatedListener;
    AutoListener<FontPaneDataChangesEventArgs> DataChangedListener;
    AutoListener<GetIsInfoPaneVisibleEventArgs> GetIsInfoPanelVisibleListener;
    AutoListener<FindConfigChangedEventArgs> FindConfigChangedListener;

    // initialize data and event stuff
    public TileView()
		{
      // Math.Abs stops a negative setting from reaching the throttle, and the interval is capped
      // at 16 ms.
      int timerInterval = Math.Min(Math.Abs(Suitcase.Properties.Settings.Default.TileViewRefreshTimer), 16);
      int maxRefreshCount = Math.Max(Suitcase.Properties.Settings.Default.TileViewMaxRefreshOps, 0);
      
      // This runs before InitializeComponent, so detailsViewItem is never null when later code
      // reads its TargetItem.
      InitFontDetailsPanel();
      InitializeComponent();

      VScrollbar.Cursor = Cursors.Default;

      SetStyle( ControlStyles.UserPaint | 
                ControlStyles.Selectable | 
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.OptimizedDoubleBuffer, true );

      UpdateStyles();
      
      toolTip.OwnerDraw = true;
      toolTip.IsBalloon = false;
      // The tooltip appears after 2 s, and it is drawn by ToolTip_Draw because OwnerDraw is set.
      toolTip.AutomaticDelay = 2000;
      this.TabStop = true;

      // Font info lookups are throttled to one per 500 ms pause while the selection moves.
      getFontInfoTimer.Interval = 500;
      scrollTimer.Interval = 250;
      
      VScrollbar.Scroll += new ScrollEventHandler( VScrollBar_Scroll );
      VScrollbar.ValueChanged += new EventHandler( VScrollbar_ValueChanged );
      scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
      getFontInfoTimer.Tick += new EventHandler(getFontInfoTimer_Tick);

      this.DragDrop += new DragEventHandler( OnDragDrop );
      toolTip.Popup += new PopupEventHandler( ToolTip_Popup );
      toolTip.Draw += new DrawToolTipEventHandler(ToolTip_Draw);
      refreshController = new ThrottleController( timerInterval, maxRefreshCount );
      refreshController.Callback += new OperationCallback( this.RefreshController_Callback );

      dragController = new DragDropController(this, SuitcaseResources.DragFonts, true);

			Controls.Add(emptyStatePanel);
			emptyStatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			emptyStatePanel.Visible = false;
    }

    // for initialization that must be performed after the contructor
    public void Init()
    {
      MinimumSize = new Size( 200, 0 );
      
      InitDragSelectionTimer();
      RecalcScrollbarParams( false );
      ResetTooltip( "", null);
      typeAheadController.Init( this );
      typeAheadController.OnSelectItemByPartialName += new TypeAheadSelectionController.SelectItemEvent(TypeAheadController_OnSelectItemByPartialName);

      // The initial event lets listeners pick up the empty selection.
      FireSelectionChangedEvent();
    }
 
    // data events
    public void RegisterEvents()
    {
      LibraryPaneSelectionChangedListener = new AutoListener<LibraryPaneSelectionChangedEventArgs>(OnLibrarySelectionChanged);
      FontInfoUpdatedEventListener = new AutoListener<FontInfoUpdatedEventArgs>(OnFontInfoUpdated);
      PreviewActivationCompleteEventListener = new AutoListener<PreviewActivationCompleteEventArgs>(OnPreviewActivationCompleteEvent);
      SelectedFontsListener = new AutoListener<GetSelectedFontsEventArgs>(OnGetSelectedFonts);
      SelectedDocsListener = new AutoListener<GetSelectedTrackedDocumentsEventArgs>(OnGetSelectedDocs);
      FocusedControlListener = new AutoListener<GetFocusedControlEventArgs>(OnGetFocusedControl);
      ShowFontInfoListener = new AutoListener<ShowInfoPanelEventArgs>(OnShowInfo);
      PreviewConfigChangedListener = new AutoListener<PreviewConfigChangedEventArgs>(OnPreviewConfigChanged);
      PreviewStringUpdatedListener = new AutoListener<UpdatePreviewStringEventArgs>(OnPreviewStringUpdated);
      GetFontPaneFontsListener = new AutoListener<GetFontPaneFontsEventArgs>(OnGetFonts);
      FamilyExpansionsUpdatedListener = new AutoListener<FamilyExpansionsUpdatedEventArgs>(OnFamilyExpansionsUpdated);
      DataChangedListener = new AutoListener<FontPaneDataChangesEventArgs>(OnDataChanged);
      GetIsInfoPanelVisibleListener = new AutoListener<GetIsInfoPaneVisibleEventArgs>(OnGetIsInfoPanelVisible);
      FindConfigChangedListener = new AutoListener<FindConfigChangedEventArgs>(OnFindConfigChanged);
      EnablementManager.Instance.RegisterMenuOpenEvent(contextMenuStrip);
    }

    // data that will be displayed in the tileview
    //   the tileview might not display all fonts.  For example, the full list of fonts may be organized into families and one or more
    //   families may be collapsed.  In this case, those fonts will not be displayed in the tileview
    public void SetFonts(FontPaneDO data)
    {
      // While a family expansion request is outstanding, the newest data is parked in pendingData
      // and any earlier parked data is replaced. OnFamilyExpansionsUpdated replays it once the
      // matching timestamp comes back.
      if (expansionSendDate != null) // block font pane updates while we are wating for expansions to update
      {
        pendingData = data;
        return;
      }

      // The lookup is rebuilt for every data set, because list-view item creation adds to it with
      // Dictionary.Add, which throws on a key that is already there.
      cachedItemLookup = new Dictionary<int, TileViewItem>();
      
      IList<TileViewItem> viewData = CreateItems(data);
      int clientWidth = CalcClientWidth();
      // The selection is captured before SetItems replaces the items. RestoreSelection then
      // matches the new items to the old ones with Contains and Equals, not by reference.
      ISet<TileViewItem> selectedItems = GetSelectedItems();

      isFamilyView = data.IsFamilyView;

      // Painting is held off while the layout, scrollbar and selection are briefly inconsistent.
      // It must be cleared on every path below, because OnPaint draws nothing while it is set.
      suspendPainting = true;

      layoutEngine.SetItems(viewData, clientWidth);

      RecalcScrollbarParams( true );
      RestoreSelection(selectedItems);

      // hide info panel if nothing is selected
      if (layoutEngine.IsEmpty)
      {
        SetFontInfoTarget(null, false);
      }

      suspendPainting = false;

      // Preview activation comes after the layout and scrollbar are final, so that GetVisibleItems
      // reports the rows actually on screen.
      PreviewActivateVisibleItems();
      refreshController.Execute();

      // This is cleared only after RestoreSelection has used it to decide whether to jump to the
      // top.
      libraryPaneSelectionPending = false;
    }

    // TileViewSelectedIDsDO is produced by the Listview font pane and is needed to recreate print layouts
    public void SetInViewItems(TileViewSelectedIDsDO data)
    {
      // With no list view selection, this call changes nothing, including the current layout.
      if (data.ListViewSelection != null)
      {
        List<TileViewItem> viewData = new List<TileViewItem>();

        foreach (string id in data.ListViewSelection)
        {
          TileViewItem item = null;
          // The key is the hash of the ID string. An item is found only if the hash it was stored
          // under, in CreateItems, equals that value.
          cachedItemLookup.TryGetValue(id.GetHashCode(), out item);
          if (item != null)
          {
            viewData.Add(item);
          }
        }

        int clientWidth = CalcClientWidth();
        suspendPainting = true;
        layoutEngine.SetItems(viewData, clientWidth);
        RecalcScrollbarParams(true);

        // hide info panel if nothing is selected
        if (layoutEngine.IsEmpty)
        {
          SetFontInfoTarget(null, false);
        }

        suspendPainting = false;
        PreviewActivateVisibleItems();
        refreshController.Execute();
      }
    }

    // data for tracked document view
    public void SetDocuments(TrackedDocumentsPaneDO data)
    {
      IList<TileViewItem> viewData = CreateItems(data);
      int clientWidth = CalcClientWidth();
      ISet<TileViewItem> selectedItems = GetSelectedItems();

      suspendPainting = true;

      layoutEngine.SetItems(viewData, clientWidth);
      RecalcScrollbarParams(true);
      RestoreSelection(selectedItems);

      suspendPainting = false;

      refreshController.Execute();
    }

    // Edit > Select All, as Ctrl+A in the pane
    public void SelectAll()
    {
      SelectAll(SetSelectionTo.Selected, EventBehavior.Fire);
    }

    // files can be copied onto the pane when adding them is enabled
    public DragDropEffects GetDropEffect(Point pt, IDataObject draggedItems)
    {
      DragDropEffects dropEffect = DragDropEffects.None;

      // Only file drops are accepted. The effect is Copy when the current mode allows adding.
      if (draggedItems.GetDataPresent(DataFormats.FileDrop) && CanDropFiles())
      {
        dropEffect = DragDropEffects.Copy;
      }

      return dropEffect;
    }

    #region overrides

    public override int PreviewSize
    {
      get 
      { 
        int size = 0;

        PreviewMode previewMode = ConfigManager.Instance.PreviewMode;
        switch(previewMode)
        {
          case PreviewMode.TileView:
            // Tile view uses a fixed preview size. The column and row modes use the size from the
            // preview config. Any other mode gets 0.
            size = 52;
            break;

          case PreviewMode.ABC123:
          case PreviewMode.QuickType:
          case PreviewMode.Waterfall:
            size = previewSize;
            break;
        }

        return size;
      }
    }

    // when the control is resized
    protected override void OnLayout(LayoutEventArgs e)
    {
      // OnLayout can run during InitializeComponent, before layoutEngine exists.
      if (layoutEngine != null)
      {
        int clientWidth = CalcClientWidth();
        // false reuses the cached layout unless the width change requires a new one.
        layoutEngine.UpdateCachedLayout(false, clientWidth);
        RecalcScrollbarParams(false);
        PreviewActivateVisibleItems();
      }
      
      base.OnLayout( e );
    }

    // when the user scrolls using the thumb, the scrollbar moves to where they released the mouse on the thumb
    // we want the scrollbar to move to the location where the mouse button is clicked
    // we use approach to do this -- we need special behaviors in VScrollBar_Scroll and VScrollbar_ValueChanged
    protected void VScrollBar_Scroll( object sender, ScrollEventArgs e )
    {
      if( e.NewValue != e.OldValue )
      {
        // The value is applied at once, so the thumb follows the pointer instead of jumping to
        // where it is released.
        VScrollbar.Value = e.NewValue;
      }
    }

    // Keyboard navigation
    // This is pretty convoluted.  
    //   first of all, we detection navigation keys during ProcessCmdKey.  This is necessary because if we don't
    //   then our parent control receives the key strokes.  Additionally, there are some keys that, regardless
    //   of what we do in ProcessCmdKey will cause our parent control to process them instead of us.  Why?  Beats me.
    //   The work around for this is to override ProcessDialogKey.  But that doesn't catch nav keystrokes.  Why?
    //   I have no idea.  In any case, In ProcessCmdKey, we set an internal flag and in ProcessDialogKey we check
    //   that flag to determine whether to return true or call super.  IOW, all actual nav keystrokes are handled
    //   in ProcessCmdKey and the WndProc
    protected override bool ProcessCmdKey(ref Message m, Keys keyData)
    {
      bool isHandled = false;
      FontDetailsTileViewItem fontDetailsTileViewItem = detailsViewItem as FontDetailsTileViewItem;

      // do that check
      if (fontDetailsTileViewItem != null && fontDetailsTileViewItem.FontDetailsPanel.IsKeyHandledByChildren)
      {
        // The flag is reset on every key, so it affects only the key the child just handled.
        fontDetailsTileViewItem.FontDetailsPanel.ResetChildrenKeyHandled(); // clear the flag
        // When a child of the details panel has already handled the key, Ctrl+A is consumed here,
        // so it does not also select every tile. In glyph view it falls through to the base class.
        if (keyData == (Keys.A | Keys.Control) && fontDetailsTileViewItem.FontDetailsPanel.CurrentPanel != DetailsPanelType.GlyphView)
        {
          isHandled = true;
        }
      }
      else if (m.Msg == WM_KEYDOWN)
      {
        // WParam carries only the virtual key code. Modifier state is read separately, for example
        // through ModifierKeys for Ctrl+A.
        isHandled = HandleKeyboardNavigation((Keys)m.WParam.ToInt32());
      }
      
      if(!isHandled)
      {
        isHandled = base.ProcessCmdKey(ref m, keyData);
      }

      return isHandled;
    }

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus( e );
      
      FireSelectionChangedEvent();
      refreshController.Execute();
    }

    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter( e );
      
      FireSelectionChangedEvent();
      refreshController.Execute();
    }

    protected override void OnGotFocus( EventArgs e )
    {
      base.OnGotFocus( e );
      
      FireSelectionChangedEvent();
      refreshController.Execute();
    }

    // called when the framework needs to paint the background
    protected override void OnPaintBackground( PaintEventArgs e )
    {
      e.Graphics.Clear( Color.White );
    }


    // called when the framework needs to paint our control
    protected override void OnPaint(PaintEventArgs e)
    {
      // Nothing is drawn while data is being replaced. OnPaintBackground still clears to white.
      if( !suspendPainting )
      {
        base.OnPaint( e );

        if (layoutEngine.IsEmpty)
        {
          DrawEmptyState(e.Graphics);
        }
        else
        {
          IList<IList<TileViewItem>> viewItems = this.GetVisibleItems();
          bool detailsViewVisible = false;
          int clientWidth = CalcClientWidth();

          // Layout is suspended while the details panel's visibility is set from the drawing pass,
          // so that changing it does not trigger layout during paint.
          SuspendLayout();
          DrawRows( e, viewItems, ref detailsViewVisible, clientWidth, detailsViewItem.TargetItem ); // where do the rows actually get drawn, flag to determine if we need to draw the inline details view

          // The panel is shown only when its target row was among the rows drawn, so it hides when
          // scrolled off.
          detailsViewItem.Panel.Visible = detailsViewVisible;
          emptyStatePanel.Visible = false;
          ResumeLayout(false);
        }

        DrawFocusRect( e.Graphics );
      }
    }

    // double-clicking a tracked document item opens the document
    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
			base.OnMouseDoubleClick(e);

			if (e.Button == MouseButtons.Left)
			{
				TileViewItem item = GetVisibleItemAt(e.Location);
        
        if (item != null)
        {
          TrackedDocumentDO doc = GetDocument(item);
          if (doc != null && doc.IsMissing == false)
          {
            UICoreManager.Instance.OpenDocument(doc.ID);
          }
        }
			}
    }

    // font preview activation
    protected override void OnMouseMove(MouseEventArgs e)
    {
      PreviewMode previewMode = ConfigManager.Instance.PreviewMode;
      base.OnMouseMove( e );

      if (previewMode == PreviewMode.TileView || previewMode == PreviewMode.DocumentTile)
      {
        if (dragSelectionPoint != Point.Empty)
        {
          DragSelectItemsInDragRect();
          DrawDragSelectionRect();
          SetDragSelectionTimer();
        }
      }

      if (e.Button == MouseButtons.None)
      {
        TileViewItem item = GetVisibleItemAt(e.Location);
        if( item != null )
        {
          ResetTooltip(item.GetTooltipText(e.Location), item);
        }
        else
        {
          ResetTooltip("", null);
        }

        SetCursor( item, e.Location );
      }
      else
      {
        ResetTooltip("", null);
      }
    
      if (e.Button == MouseButtons.Left)
      {
        if (dragSelectionPoint == Point.Empty)
        {
          dragController.HandleMouseMove(e);
        }
      }
    }

    // stop dragging
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave( e );
      StopDragSelection();
    }

    // mouse wheel scrolling
    protected override void OnMouseWheel( MouseEventArgs e )
    {
      base.OnMouseWheel( e );
      
      if( VScrollbar.Visible )
      {
        // One wheel notch is 120 units, and each notch scrolls one row. The sign is flipped
        // because wheeling up gives a positive delta. For example, a delta of -240 gives +2.
        // Integer division turns partial notches below 120 into 0.
        int delta = -e.Delta / (120); 
        int newValue = VScrollbar.Value + delta;
        int maxScollbarValue = CalcMaxScrollbarValue();
        // A step that would leave the range is dropped, not clamped. Near either end, a multi-row
        // wheel step can do nothing.
        if (newValue >= 0 && newValue <= maxScollbarValue)
        {
          VScrollbar.Value = newValue;
        }

        scrollTimer.Reset();
        Invalidate();
      }
    }

    // autoscroll when draggind selecting and the mouse is above or below the client area
    protected void DragSelectionTimer_Tick(object sender, EventArgs e)
    {
      if( VScrollbar.Visible )
      {
        // get the cursor position so that we can determine where to scroll
        Point pt = PointToClient(Cursor.Position);

        // current value
        int val = VScrollbar.Value;

        // if the mouse if in the lower half of the tileview scroll down
        if (pt.Y > Height / 2)
        {
          // The value is clamped to Maximum, which can exceed the highest reachable top row
          // described in RecalcScrollbarParams.
          int height = VScrollbar.Maximum;
          val += 1;
          val = Math.Min(val, height);
        }
        // if the mouse is in the upper half of the tileview srcoll up
        else
        {
          val -= 1;
          val = Math.Max(val, 0);
        }
        VScrollbar.Value = val;

        // get the newly visible items and update our selection rect and the items in it
        DragSelectItemsInDragRect();
        DrawDragSelectionRect();
      }

      // restart the timer - if the the mouse isn't out of the hotspot the timer won't start
      SetDragSelectionTimer();
    }

    // a file (or something) has been dropped on us
    protected void OnDragDrop(object sender, DragEventArgs e)
    {
      PreviewMode previewMode = ConfigManager.Instance.PreviewMode;
      string[] fileList = e.Data.GetData(DataFormats.FileDrop) as string[];

      if (fileList != null)
      {
        // The added fonts go into every selected library and set.
        List<int> libraries = SelectionManager.Instance.SelectedLibraries.Select(l => l.ID).ToList();
        List<int> sets = SelectionManager.Instance.SelectedSets.Select(s => s.ID).ToList();

        // Files dropped in a document mode are also activated.
        bool activate = (previewMode == PreviewMode.DocumentList || previewMode == PreviewMode.DocumentTile);

        UICoreManager.Instance.AddFonts(fileList.ToList(), libraries, sets, activate);
      }
    }

    // The layout engine needs to know the width of the east details pane and the size
    // of the row that contains it.  Update that value when the pane is resized
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      
      if (detailsViewItem != null)
      {
        ChildTileViewItem targetItemChild = detailsViewItem.TargetItem as ChildTileViewItem;

        if (targetItemChild != null)
        {
          // A resize can change the row heights, so the details panel's child target is scrolled
          // back into view.
          ScrollItemIntoView(targetItemChild, ScrollItemBehavior.AlwaysScroll);
        }
      }
    }

    #endregion

    protected bool IsFontPaneFocused()
    {
      DetailsPanelType focusedPane = detailsViewItem.CurrentPanelType;
      bool focused = false;
      FocusedControlEnum focusedControl = SelectionManager.Instance.FocusedControl;

      switch(focusedControl)
      {
        case FocusedControlEnum.DocumentDetailsPane:
          focused = focusedPane == DetailsPanelType.DocFontUsage;
          break;
        
        case FocusedControlEnum.FontDetailsPane:
          focused = true;
          break;

        case FocusedControlEnum.FontPane:
          focused = ConfigManager.Instance.PreviewConfig != PreviewConfigEnum.Documents;
          break;

        default:
          break;
      }

      return focused;
    }

    // generate the context menu in a different way
    // see various Item_Click handlers witin
    protected void contextMenuStrip_Opening( object sender, System.ComponentModel.CancelEventArgs e )
    {
      bool isFontPaneFocused = IsFontPaneFocused();
      // Document actions and font actions are mutually exclusive, depending on which pane has
      // focus.
      bool showDocumentActions = !isFontPaneFocused;
      ISet<TrackedDocumentDO> selectedDocs = GetSelectedDocs();
      TrackedDocumentDO doc = selectedDocs.FirstOrDefault();

			// The menu does not open over an empty pane.
			e.Cancel = layoutEngine.IsEmpty;

      openDocumentMenuItem.Visible = showDocumentActions;
      // Open is enabled only for exactly one document that is not missing.
      openDocumentMenuItem.Enabled = (selectedDocs.Count == 1) && doc != null && doc.IsMissing == false;

      updateTrackedDocumentMenuItem.Visible = showDocumentActions;
      updateTrackedDocumentMenuItem.Enabled = (selectedDocs.Where(d => d.IsModified)).Count() > 0;

      // if the font pane is focused show font context menu items
      toolStripSeparator1.Visible = isFontPaneFocused;
      activateMenuItem.Visible = isFontPaneFocused;
      deactivateMenuItem.Visible = isFontPaneFocused;
      favoriteMenuItem.Visible = isFontPaneFocused;
      locateMissingFontMenuItem.Visible = isFontPaneFocused;
      editAttributesMenuItem.Visible = isFontPaneFocused;
      newSetFromSelectionMenuItem.Visible = isFontPaneFocused;
    }

		// update the selected tracked documents
    private void UpdateTrackedDocumentMenuItem_Click(object sender, EventArgs e)
    {
      ISet<TrackedDocumentDO> setItems = GetSelectedDocs();
      
      if (setItems != null && setItems.Count > 0)
      {
        List<int> ids = setItems.Select(d => d.ID).ToList();
        UICoreManager.Instance.UpdateDocuments(ids);
      }
    }

    // this app doesn't use system or normally rendered focus rectangles, so need to draw the fool thing ourselves
    private void DrawFocusRect(Graphics gdc)
    {
      // if this control or on of it's children has input focus then draw a focus rectangle around it
      if (ContainsFocus)
      {
        // sorry about the nasty magic numbers...
        int width = CalcClientWidth() - 1;
        int height = ClientRectangle.Height - 1;
        Rectangle rect = new Rectangle(0, 0, width, height);
        
        using (Pen pen = new Pen(SystemColors.ActiveBorder, 1.0f))
        {
          gdc.DrawRectangle(pen, rect);
        }
      }
    }

    // ctrl-selects all items in a range 
    protected override void SetRangeSelection(TileViewItem firstItemSelected, TileViewItem lastItemSelected)
    {
      if (firstItemSelected != null && lastItemSelected != null)
      {
        // The panel target is cleared during the range operation, so the per-item selection calls
        // do not move the panel. It is restored afterwards if it was open.
        bool infoPaneVisible = (detailsViewItem.TargetItem != null); // the op may collapse the info pane, we want to reshow it if it's visible
        // The range is ordered by screen position, so a shift-click upward selects the same items
        // as one downward.
        TileViewItem startRange = firstItemSelected.IsItemAbove(lastItemSelected) ? firstItemSelected : lastItemSelected;
        TileViewItem endRange =  firstItemSelected == startRange ? lastItemSelected : firstItemSelected;
        IList<TileViewItem> allItems = layoutEngine.GetAllItemsByType<TileViewItem>(true);
        bool selectionChanged = false;

        detailsViewItem.TargetItem = null;
        SetItemSelection(startRange, SetSelectionTo.Selected, EventBehavior.Suppress, UpdateFontInfo.DontChange);
        SetItemSelection(endRange, SetSelectionTo.Selected, EventBehavior.Suppress, UpdateFontInfo.DontChange);

        for (int i = 0; i < allItems.Count; ++i)
        {
          TileViewItem item = allItems[i];
          if (startRange.Equals(item))
          {
            // the start item is already selected, select the items after it up to the end of the range
            while (!item.Equals(endRange) && ++i < allItems.Count)
            {
              item = allItems[i];
              SetItemSelection(item, SetSelectionTo.Selected, EventBehavior.Suppress, UpdateFontInfo.DontChange);
              selectionChanged = true;
            }

            break;
          }
        }

        // The keyboard anchor stays on the first clicked item, so further range extensions pivot
        // from it.
        keyboardFocusItem = firstItemSelected;

        lastSelectedItem = lastItemSelected;
        if (selectionChanged)
        {
          FireSelectionChangedEvent();
        }

        if (infoPaneVisible)
        {
          SetInfoPanelTargetItem(lastItemSelected);
        }

        Refresh();
      }
    }

    /////////////////////////////
    // controlled selection
    /////////////////////////////

    TrackedDocumentDO GetDocument(TileViewItem item)
    {
      TrackedDocumentDO doc = null;
      TrackedDocumentTileViewItem docItem = item as TrackedDocumentTileViewItem;
      
      if (docItem != null)
      {
        doc = docItem.Document;
      }
      else
      {
        TrackedDocumentFullRowTileViewItem docRowItem = item as TrackedDocumentFullRowTileViewItem;
        if (docRowItem != null)
        {
          doc = docRowItem.Document;
        }
      }

      return doc;
    }

    // updates the expanded flag on all rows based on an external event
    // used w/ the targetItem passed in to update the row that whoever clicked the doc_info icon 
    // on
    private void SetDocExpandedState(TrackedDocumentFullRowTileViewItem targetItem)
    {
      IList<TrackedDocumentFullRowTileViewItem> items = layoutEngine.GetAllItemsByType<TrackedDocumentFullRowTileViewItem>(true);
      foreach (TrackedDocumentFullRowTileViewItem item in items)
      {
        item.IsExpanded = false;
      }

      if (targetItem != null)
      {
        targetItem.IsExpanded = true;
      }
    }

    // Sets the item to display in the info panel
    void SetDocInfoTarget(TileViewItem item)
    {
      TrackedDocumentDO doc = GetDocument(item);

      TrackedDocumentFullRowTileViewItem docRowItem = item as TrackedDocumentFullRowTileViewItem;

      if(doc != null)
      {
        InitDocDetailsPanel();
        docDetailsPanel.SetData(doc, previewText);
      }

      detailsViewItem.TargetItem = item;
      detailsViewItem.Panel.Visible = (item != null);

      SetDocExpandedState(docRowItem);

      RecalcScrollbarParams(true);
      if (item != null)
      {
        ScrollItemIntoView(item, ScrollItemBehavior.AlwaysScroll);
      }

      refreshController.Execute();
    }

    // sets the font property displayed in the font details pane
    // any type of tile view item can be passed in because we might be 
    // selected a family type item:
    //   if the item is not a family, just use that item as is
    //   if the item is a font in a family item, then use that font as is
    //   if the item is a family in a family item, then use the first font
    void SetFontInfoTarget(TileViewItem item, bool throttleFontInfoRetrieval)
    {
      TileViewItem target = null;
      FamilyTileViewItem familyItem = item as FamilyTileViewItem;

      if (item != null)
      {
        // The details panel item is created before it is used. A null item only hides the panel.
        InitFontDetailsPanel();
      }

      if (familyItem != null)
      {
        // For a family, the panel shows its first font. The family is expanded so that this font
        // row is on screen.
        target = familyItem.Children.FirstOrDefault() as FontTileViewItem;
        if (!familyItem.IsExpanded)
        {
          ToggleFamilyHeader(familyItem);
        }
      }
      else
      {
        target = item;
      }

      detailsViewItem.TargetItem = target;
      detailsViewItem.Panel.Visible = (target != null);

      RecalcScrollbarParams(true);
      if (target != null)
      {
        AsyncGetFontDetails(throttleFontInfoRetrieval);
        ScrollItemIntoView(target, ScrollItemBehavior.AlwaysScroll);
      }

      refreshController.Execute();
    }

    // sets the target item for the information pane.
    // depending on the mode, the item selected could be a font, family (same as a font if the family is collapsed)
    // or a document item (ff the tileview is showing tracked documents)
    void SetInfoPanelTargetItem(TileViewItem item)
    {
      PreviewMode mode = ConfigManager.Instance.PreviewMode;

      if (mode == PreviewMode.DocumentList || mode == PreviewMode.DocumentTile)
      {
        SetDocInfoTarget(item);
      }
      else
      {
        FamilyTileViewItem familyItem = item as FamilyTileViewItem;
        // A collapsed family clicked in font mode clears the panel target rather than showing its
        // first font.
        TileViewItem target = (familyItem == null || familyItem.IsExpanded) ? item : null;
        SetFontInfoTarget(target, false);
      }
    }

    protected override void SetItemSelection(TileViewItem item, SetSelectionTo selection, EventBehavior selectionEvent, UpdateFontInfo infoTarget)
    {
      bool isSelecting = (selection == SetSelectionTo.Selected);
      bool scrollInfoPanel = (infoTarget == UpdateFontInfo.ScrollIntoViewIfOpen);
      bool suppressEvents = (selectionEvent == EventBehavior.Suppress);
      
      // Unselectable items and unchanged states are ignored, so no event fires for a no-op.
      if (item != null && item.IsSelectable && item.IsSelected != isSelecting)
      {
        item.IsSelected = isSelecting;

        if (isSelecting)
        {
          lastSelectedItem = item;
          // The info panel follows the selection only when it is already open.
          if (scrollInfoPanel && detailsViewItem.TargetItem != null)
          {
            SetInfoPanelTargetItem(item);
          }
        }
        else
        {
          // Deselecting the anchor items clears them, so navigation does not start from an
          // unselected item.
          if (lastSelectedItem == item)
          {
            lastSelectedItem = null;
          }

          if (keyboardFocusItem == item)
          {
            keyboardFocusItem = null;
          }
        }

        if (!suppressEvents)
        {
          FireSelectionChangedEvent();
        }
      }
    }

    // pane has a global event
    protected override void FireSelectionChangedEvent()
    {
      FontSelectionChangedEventArgs args = new FontSelectionChangedEventArgs();

      refreshController.Execute();
      SelectionEvent.OnEvent(this, args);
    }

    /////////////////////////////
    // details view 
    // there's one details view for the font pane, one for the tracked document pane.  We set the type of view 
    // we want to display at runtime.
    /////////////////////////////
    void InitFontDetailsPanel()
    {
      if (fontDetailsPanel == null)
      {
        fontDetailsPanel = new FontDetailsPanel();
        fontDetailsPanel.RegisterEvents();
      }

      // store in details view item
      detailsViewItem = new FontDetailsTileViewItem(fontDetailsPanel);
      detailsViewItem.Renderer = detailsViewItem.CreateRenderer(this);

      detailsViewItem.TargetItem = null;
      detailsViewItem.Panel.Visible = false;

      // The panel control is added only once, although a new details item wraps it each time.
      if (!Controls.Contains(detailsViewItem.Panel))
      {
        Controls.Add(detailsViewItem.Panel);
      }
    }

    void InitDocDetailsPanel()
    {
      if (docDetailsPanel == null)
      {
        docDetailsPanel = new TrackedDocumentDetailsPanel();
        docDetailsPanel.RegisterEvents();
      }

      // store in details view item
      detailsViewItem = new TrackedDocumentDetailsTileViewItem(docDetailsPanel);
      detailsViewItem.Renderer = new TrackedDocumentDetailsTileViewItemRenderer(detailsViewItem, this);

      detailsViewItem.TargetItem = null;
      detailsViewItem.Panel.Visible = false;

      if (!Controls.Contains(detailsViewItem.Panel))
      {
        Controls.Add(docDetailsPanel);
      }
    }
    
    /////////////////////////////
    // data population and display
    /////////////////////////////

    IList<TileViewItem> CreateItems(IList<SortHeaderDO> sortHeaders, bool isFamilyView)
    {
      int capacity = sortHeaders.Count;
      List<TileViewItem> items = new List<TileViewItem>(capacity);
      SortHeaderTileViewItem item;

      foreach (SortHeaderDO sortHeader in sortHeaders)
      {
        item = new SortHeaderTileViewItem();
        item.SortHeader = sortHeader;
        item.ID = sortHeader.ID;
        item.CreateRenderer(this);

        if (isFamilyView)
        {
          item.Children = CreateItems(sortHeader.FamilyGroups);
        }
        else
        {
          item.Children = CreateItems(sortHeader.Fonts, item, false, null);
        }
        
        items.Add(item);
      }

      return items;
    }

    IList<TileViewItem> CreateItems(IList<FamilyDO> families)
    {
      int capacity = families.Count;
      List<TileViewItem> items = new List<TileViewItem>(capacity);

      foreach (FamilyDO family in families)
      {
        FamilyTileViewItem item = new FamilyTileViewItem();
        item.ID = family.ExpansionKey;
        item.Family = family;
        item.IsExpanded = family.IsExpanded;
        item.Children = CreateItems(family.Fonts, item, false, null);
        item.CreateRenderer(this);
        items.Add(item);
      }

      return items;
    }

    // fonts that are stored in a group (ie: sort header or a family)
    IList<TileViewItem> CreateItems(IList<FontDO> fonts, GroupedTileViewItem parent, bool isListView, IList<string> listViewSelectedFonts)
    {
      int capacity = fonts.Count;
      List<TileViewItem> items = new List<TileViewItem>(capacity);
      
      foreach (FontDO font in fonts)
      {
        FontTileViewItem item = new FontTileViewItem(parent);
        // A char plus a string concatenates, so font 123 gets the ID "f123".
        item.ID = 'f' + font.ID.ToString();
        item.Font = font;
        item.Renderer = item.CreateRenderer(this);

        // In list view, all fonts are kept when the selection count equals the font count.
        // Otherwise only fonts whose ID string is in the selection are kept. A null selection
        // keeps none.
        if (!isListView || (isListView && listViewSelectedFonts != null && (listViewSelectedFonts.Count == fonts.Count || listViewSelectedFonts.Contains(font.ID.ToString()))))
        {
          items.Add(item);
        }

        // in list view mode all items are cached for lookup when the displayed selection is set
        if (isListView)
        {
          // Dictionary.Add throws if two items produce the same hash.
          cachedItemLookup.Add(item.GetHashCode(), item);
        }
      }

      return items;
    }

    // create a single tracked doc item
    TileViewItem CreateItem(TrackedDocumentDO doc)
    {
      TileViewItem newItem = null;
      PreviewMode previewMode = ConfigManager.Instance.PreviewMode;
      if(previewMode == PreviewMode.DocumentTile)
      {
        // Modes other than DocumentTile and DocumentList create no document item here.
        newItem = new TrackedDocumentTileViewItem(null){ID = doc.ID.ToString(), Document = doc};
      }
      else if(previewMode == PreviewMode.DocumentList)
      {
        newItem = new TrackedDocumentFullRowTileViewItem{ID = doc.ID.ToString(), Document = doc};
      }

      newItem.Renderer = newItem.CreateRenderer(this);

      return newItem;
    }

    // tracked doc data that's in a list w/ group headers
    IList<TileViewItem> CreateItems(List<TrackedDocumentSortHeaderDO> sortHeaders)
    {
      int capacity = sortHeaders.Count;
      List<TileViewItem> items = new List<TileViewItem>(capacity);
      SortHeaderTileViewItem item;
      
      foreach (TrackedDocumentSortHeaderDO sortHeader in sortHeaders)
      {
        item = new SortHeaderTileViewItem();

        // Document headers are wrapped in a font SortHeaderDO whose ID is its display name, so two
        // headers with the same name share an ID.
        SortHeaderDO tmpHeader = new SortHeaderDO();
        tmpHeader.Name = sortHeader.DisplayName;
        tmpHeader.ID = tmpHeader.Name;

        item.ID = tmpHeader.ID;
        tmpHeader.Documents = sortHeader.Documents;

        item.SortHeader = tmpHeader;
				item.CreateRenderer(this);

        foreach(TrackedDocumentDO doc in sortHeader.Documents)
        {
					TileViewItem newItem = CreateItem(doc);
          item.Children.Add(newItem);
        }

        items.Add(item);
      }

      return items;
    }

    // data in the list contains header controlled sort keys (or not)
    IList<TileViewItem> CreateItems(TrackedDocumentsPaneDO data)
    {
      List<TileViewItem> items = new List<TileViewItem>();
      
      if (data.IsSorted)
      {
        items.AddRange(CreateItems(data.SortHeaders));
      }
      else
      {
        foreach (TrackedDocumentDO doc in data.Documents)
        {
					TileViewItem newItem = CreateItem(doc);
					items.Add(newItem);
        }
      }
      return items;
    }

    // data in the list can contain select header controlled sort keys (or not)
    // as well as the listview info when the print layout is a list view
    IList<TileViewItem> CreateItems(FontPaneDO data)
    {
      List<TileViewItem> items = new List<TileViewItem>();

      if (data.IsListView)
      {
        items.AddRange(this.CreateItems(data.Fonts, null, true, data.ListViewSelection));
      }
      else if (data.IsSorted)
      {
        items.AddRange(this.CreateItems(data.SortHeaders, data.IsFamilyView));
      }
      else if (data.IsFamilyView)
      {
        items.AddRange(this.CreateItems(data.FontFamilies));
      }
      else
      {
        items.AddRange(this.CreateItems(data.Fonts, null, false, null));
      }

      return items;
    }

    // cause a repaint as new items scroll into view, this causes the
    // font info to be requested and the font to be previewed
    void VScrollbar_ValueChanged(object sender, EventArgs e)
    {
      // Each scroll step restarts the 250 ms timer. Previews are requested only after scrolling
      // pauses, from scrollTimer_Tick.
      scrollTimer.Reset();
      Invalidate();
    }

    // return the item at the specified point, or null
    // used during mouse event handling
    protected override TileViewItem GetVisibleItemAt(Point pt)
    {
      TileViewItem item = null;

      foreach (IList<TileViewItem> row in GetVisibleItems())
      {
        foreach (TileViewItem current in row)
        {
          if (current.Renderer.ItemClientRectangle.Contains(pt))
          {
            item = current;
            break;
          }
        }

        if (item != null)
        {
          break;
        }
      }

      return item;
    }

    // Adjust our drawing area when the scroll bar is visible 
    private int CalcClientWidth()
    {
      // When the scrollbar is visible, its width is excluded, so items are never laid out under
      // it.
      if (!VScrollbar.Visible)
      {
        return Width;
      }
      
      return Width - VScrollbar.Width;
    }

    /// Layout functions ///

    // number of scrollable rows visible at the current scroll position
    int CalcVisibleScrollableRowCount()
    {
      // The details panel is passed because its height reduces how many rows fit.
      return layoutEngine.CalcVisibleScrollableRowCount(VScrollbar.Value, Height, detailsViewItem);
    }

    // rows of items visible at the current scroll position
    protected override IList<IList<TileViewItem>> GetVisibleItems()
    {
      return layoutEngine.GetVisibleItems(VScrollbar.Value, Height, detailsViewItem);
    }

    // keyboard nav linear
    bool KeyboardToggleSelectedGroupItem(Keys key)
    {
      bool isHandled = false;
      FamilyTileViewItem familyItem = lastSelectedItem as FamilyTileViewItem;
      if (familyItem != null)
      {
        // Right expands only a collapsed family, and Left collapses only an expanded one. Any
        // other combination falls through to navigation.
        if ((!familyItem.IsExpanded && key == Keys.Right) ||
            ( familyItem.IsExpanded && key == Keys.Left))
        {
          ToggleFamilyHeader(familyItem);
          isHandled = true;
        }
      }

      if (isHandled)
      {
        refreshController.Execute();
      }

      return isHandled;
    }

    bool HandleKeyboardNavigation(System.Windows.Forms.Keys key)
    {
      bool isHandled = false;

      switch (key)
      {
        // Left and Right first try to expand or collapse the selected family. They navigate only
        // when that does not apply.
        case Keys.Left:
        case Keys.Right:
          isHandled = KeyboardToggleSelectedGroupItem(key);
          break;
      }

      if (!isHandled)
      {
        switch (key)
        {
          // nav keys
          case Keys.Home:
          case Keys.End:
          case Keys.PageUp:
          case Keys.PageDown:
          case Keys.Up:
          case Keys.Down:
          case Keys.Left:
          case Keys.Right:
            KeyboardNavigate(lastSelectedItem, key);
            isHandled = true;
            break;

          // all other keys
          case Keys.Delete:
          {
            UIEventHandlers.Delete();
            isHandled = true;
            break;
          }

          case Keys.A:
          {
            // Ctrl must be the only modifier. Ctrl+Shift+A is not handled here.
            if (ModifierKeys == Keys.Control)
            {
              SelectAll(TileViewBase.SetSelectionTo.Selected, TileViewBase.EventBehavior.Fire);
              isHandled = true;
            }
            break;
          }
        }
      }

      return isHandled;
    }

    // our specialized scrollbar configuration calcs
    protected override void RecalcScrollbarParams( bool force = false )
    {
      layoutEngine.UpdateCachedLayout(force, CalcClientWidth());

      int totalContentHeight = layoutEngine.GetSumTotalRowItemHeight(detailsViewItem);

      // Visibility is judged by pixel height, but the scrollbar values count rows. Value N means
      // row N is the top visible row.
      if( totalContentHeight > Height )
      {
        int visibleRowCount = CalcVisibleScrollableRowCount();
        int totalRowCount = layoutEngine.GetTotalScrollableRowCount();

        VScrollbar.SmallChange = 1;
        // A page step is one row less than the rows on screen, so one row stays visible across a
        // page scroll. It is at least 1 so that paging always moves.
        VScrollbar.LargeChange = Math.Max(1, visibleRowCount - 1);
        // WinForms lets Value reach only Maximum - LargeChange + 1, so this makes the last row the
        // highest reachable top row. For example, 50 rows with 10 visible gives LargeChange 9 and
        // Maximum 50 + 9 - 1 - 1 = 57, so the top row can go up to 57 - 9 + 1 = 49.
        VScrollbar.Maximum = totalRowCount + VScrollbar.LargeChange - VScrollbar.SmallChange - 1;
        VScrollbar.Visible = true;
      }
      else
      {
        // With no overflow, Maximum 0 pins Value to 0, so a list that shrinks shows from the top.
        VScrollbar.Maximum = 0;
        VScrollbar.Visible = false;
      }
    }

    List<FontTileViewItem> GetFontsInFamily(FamilyTileViewItem familyItem)
    {
      List<FontTileViewItem> fonts = new List<FontTileViewItem>();
      
      foreach (TileViewItem child in familyItem.Children)
      {
        FontTileViewItem fontItem = child as FontTileViewItem;
        if (fontItem != null)
        {
          fonts.Add(fontItem);
        }
      }

      return fonts;
    }

    /////////////////////////////
    // mouse operations
    /////////////////////////////
    private void DrawDragSelectionRect()
    {
      using (Graphics graphics = Graphics.FromHwnd(Handle))
      {
        using (Pen dragPen = new Pen(Color.DarkGray, 1))
        {
          Rectangle dragArea = GetDragSelectionRect();
          // Refresh repaints the items and erases the previous rectangle before the new one is
          // drawn straight onto the window.
          this.Refresh();
          dragPen.DashStyle = DashStyle.DashDot;
          graphics.DrawRectangle(dragPen, dragArea);

          // Create solid brush.
          using (SolidBrush semiTransBrush = new SolidBrush(Color.FromArgb(20, Color.DarkGray)))
          {
            // Draw area shaded in semi-transparent color.
            graphics.FillRectangle(semiTransBrush, dragArea);
          }
        }
      }
    }

    // turns the drag selection timer on or off
    void SetDragSelectionTimer()
    {
			Point pt = PointToClient(Cursor.Position);
      bool shouldStop = true;
      // The hotspots are the top and bottom fifteenths of the control. For example, a height of
      // 600 gives 40 px bands. The pointer being above or below the control also counts as inside
      // a hotspot.
      int hotspotHeight = this.Height / 15;

      // a 'hotspot' is shown at the top and the bottom of the tileview
      // if the mouse is in either 'hotspot' the auto scroll timer is started
      if( pt.Y <= this.Height - hotspotHeight && pt.Y > hotspotHeight)
      {
        shouldStop = false;
      }

      if( shouldStop )
      {
        // The timer keeps firing every tick while the pointer stays in a hotspot.
        // DragSelectionTimer_Tick re-evaluates this after each step.
        dragSelectionTimer.Start();
      }
      else
      {
        dragSelectionTimer.Stop();
      }
    }

    void InitDragSelectionTimer()
    {
      // Autoscroll moves one row every 100 ms.
      dragSelectionTimer.Interval = 100;
      dragSelectionTimer.Tick += new EventHandler( DragSelectionTimer_Tick );
      dragSelectionTimer.Stop();
    }

    // turn off dragselection
    protected override void StopDragSelection()
    {
      dragSelectionTimer.Stop();
      if(dragSelectionPoint != Point.Empty)
      {
        // This is read before the selection changes, and the panel is then moved to the last
        // selected item if it was open.
        bool infoPanelVisible = (detailsViewItem.TargetItem != null); // save this bit so we can restore the info panel if it was visible
        ISet<TileViewItem> items = GetDragSelectedItems();
        // The change event is fired once for the whole drag rather than once per item, because
        // per-item events are suppressed below.
        bool fireEvent = items.Count > 0;

        foreach(TileViewItem item in items)
        {
          item.IsDragSelected = false;
          SetItemSelection(item, SetSelectionTo.Selected, EventBehavior.Suppress, UpdateFontInfo.DontChange);
        }
        
        if (infoPanelVisible)
        {
          SelectItem(lastSelectedItem);
        }
      
        refreshController.Execute();

        if (fireEvent)
        {
          FireSelectionChangedEvent();
        }
      }
      
      Capture = false;
      // Point.Empty is the "no drag in progress" marker that the mouse handlers test.
      dragSelectionPoint = Point.Empty;
    }

    // The test base scrolls the drag selection rect automatically
    // this scrolls enough to display the item under the mouse cursor
    // on each item after that we need to call this
    private void DragSelectItemsInDragRect()
    {
      IList<IList<TileViewItem>> items = GetVisibleItems();
      Rectangle dragSelectionRect = GetDragSelectionRect();
      bool selectionChanged = false;

      if (dragSelectionRect != Rectangle.Empty)
      {
        foreach (IList<TileViewItem> row in items)
        {
          foreach (TileViewItem item in row)
          {
            // && binds tighter than ||, so a child whose parent is drag-selected is included even
            // when it lies outside the rectangle.
            if(item is ChildTileViewItem && ((ChildTileViewItem)item).Parent != null && ((ChildTileViewItem)item).Parent.IsDragSelected || dragSelectionRect.IntersectsWith(item.Renderer.ItemClientRectangle))
            {
              // Unselectable items are never marked drag-selected. An already marked item does not
              // count as a change.
              if (!item.IsDragSelected && item.IsSelectable)
              {
                item.IsDragSelected = true;
                selectionChanged = true;
              }
            }
            else if (item.IsDragSelected)
            {
              item.IsDragSelected = false;
              selectionChanged = true;
            }
          }
        }        
      }

      if (selectionChanged)
      {
        refreshController.Execute();
      }
    }

    // returns a valid rectanglue during drag selects, returns Rectangle.Empty
    // if dragging is not in progress
    private Rectangle GetDragSelectionRect()
    {
      Rectangle rect = Rectangle.Empty;
      
      if (dragSelectionPoint != Point.Empty)
      {
        // stored point is in absolute X,Y coordinates associated w/ items array
        // get height of invisible scrolled rows and substract that from the
        // dragStartingPoint
        int scrolledRowsHeight = CalcRowHeights(0, VScrollbar.Value - 1);
        Point currentPoint = PointToClient(Cursor.Position);
        Point storedPoint = dragSelectionPoint;
        storedPoint.Offset(0, -scrolledRowsHeight);

        // The rectangle is normalized, so dragging up or left gives a positive width and height.
        rect = new Rectangle(Math.Min(currentPoint.X, storedPoint.X), Math.Min(currentPoint.Y, storedPoint.Y), Math.Abs(currentPoint.X - storedPoint.X), Math.Abs(currentPoint.Y - storedPoint.Y));
      }

      return rect;
    }

    // stuff we listen for
    private void OnLibrarySelectionChanged(object sender, LibraryPaneSelectionChangedEventArgs e)
    {
      libraryPaneSelectionPending = true;
    }

    private void OnFontInfoUpdated(object sender, FontInfoUpdatedEventArgs e)
    {
      FontTileViewItem fontTileViewItem = detailsViewItem.TargetItem as FontTileViewItem;
      if (fontTileViewItem != null)
      {
        FontDetailsTileViewItem fontDetailsTileViewItem = detailsViewItem as FontDetailsTileViewItem;

        if (fontDetailsTileViewItem != null)
        {
          fontDetailsTileViewItem.FontDO = fontTileViewItem.Font;
          fontDetailsTileViewItem.FontInfo = e.Data;
        }
      }
    }

    private void OnPreviewActivationCompleteEvent(object sender, PreviewActivationCompleteEventArgs e)
    {
      Invalidate();
    }

    private ISet<TileViewItem> GetDragSelectedItems()
    {
      HashSet<TileViewItem> items = new HashSet<TileViewItem>();

      IList<IList<TileViewItem>> rows = layoutEngine.GetCachedViewLayout();
      foreach (IList<TileViewItem> row in rows)
      {
        foreach (TileViewItem item in row)
        {
          if (item.IsDragSelected)
          {
            items.Add(item);
          }
        }
      }

      return items;
    }

    private ISet<TrackedDocumentDO> GetSelectedDocs()
    {
      HashSet<TrackedDocumentDO> setItems = new HashSet<TrackedDocumentDO>();
      ISet<TileViewItem> items = GetSelectedItems();

      foreach(TileViewItem item in items)
      {
        TrackedDocumentTileViewItem docItem = item as TrackedDocumentTileViewItem;
        if (docItem != null)
        {
          setItems.Add(docItem.Document);
        }
        else
        {
          TrackedDocumentFullRowTileViewItem docRowItem = item as TrackedDocumentFullRowTileViewItem;
          if (docRowItem != null)
          {
            setItems.Add(docRowItem.Document);
          }
        }
      }

      return setItems;
    }

    // get fonts that are in the font pane selection (usually in the context menu handler, but not always)
    private void OnGetSelectedFonts(object sender, GetSelectedFontsEventArgs e)
    {
      // Only the focused pane answers, and only if no earlier listener has filled in fonts.
      if (ContainsFocus && e.SelectedFonts.Count == 0)
      {
        e.SelectedFonts = GetSelectedFonts();
      }
    }

    // get selected docs
    private void OnGetSelectedDocs(object sender, GetSelectedTrackedDocumentsEventArgs e)
    {
      // Documents are returned only while the pane itself holds the focus, not while a child such
      // as the details panel has it.
      if (ContainsFocus && !Controls.Cast<Control>().Any(c => c.ContainsFocus))
      {
        e.SelectedDocs = GetSelectedDocs();
      }
    }

    private void OnPreviewConfigChanged(object sender, PreviewConfigChangedEventArgs e)
    {
      // This runs only on a real change. Identical config notifications do nothing.
      if (previewMode != e.PreviewMode || previewSize != e.PreviewTextSize || previewText != e.PreviewText)
      {
        // This is computed before previewMode is overwritten, because it compares the old mode
        // with the new one.
        bool updateInPlace = CanUpdateRenderersInPlace(previewMode, e.PreviewMode);
        previewMode = e.PreviewMode;

        previewSize = e.PreviewTextSize;
        previewText = e.PreviewText;

        // Renderers are rebuilt in place only within the font modes or within the document modes.
        // Crossing between them waits for new data.
        if (updateInPlace)
        {
          UpdatePreviewMode();
        }
      }
    }

    // get fonts (from the font or document print layouts)
    // used both for preview and 'show in fonts pane' operations
    private void OnGetFonts(object sender, GetFontPaneFontsEventArgs e)
    {
      ISet<FontDO> fonts = new HashSet<FontDO>();

      if (Visible)
      {
        // Items are read from the layout, so fonts in collapsed families are included. HashSet
        // removes duplicates.
        IEnumerable<FontTileViewItem> fontItems = layoutEngine.GetAllItemsByType<FontTileViewItem>(false);
        IEnumerable<FontDO> renderFonts = fontItems.Select(item => item.Font);
        fonts.UnionWith(renderFonts);
      }

      // When the pane is hidden, an empty set is returned, never null.
      e.Fonts = fonts;
    }

    // sample text changed
    private void OnPreviewStringUpdated(object sender, UpdatePreviewStringEventArgs e)
    {
      if (previewText != e.Data.PreviewString)
      {
        previewText = e.Data.PreviewString;
        UpdatePreviewMode();
      }
    }

    // show tracked document info
    private void OnShowInfo(object sender, ShowInfoPanelEventArgs e)
    {
      TileViewItem item = lastSelectedItem;
      GetFocusedControlEventArgs args = new GetFocusedControlEventArgs();

      GetFocusedControlEvent.OnEvent(this, args);
      // hook for show font in fonts pane - we don't have the capacity to render everything in
      // the font list view, instead we configure the fonts pane directly for fonts pointed to by context menu
      if (args.FocusedControl == FocusedControlEnum.FontColumnViewPane)
      {
        GetContextMenuItemTargetEventArgs contextMenuArgs = new GetContextMenuItemTargetEventArgs();
        GetContextMenuItemTargetEvent.OnEvent(this, contextMenuArgs);
        if (contextMenuArgs.SelectedFont != null)
        {
          // The font chosen from the column view's context menu is found by hash. If it is not in
          // this layout, item becomes null and the panel closes.
          item = layoutEngine.FindItemByHashCode(contextMenuArgs.SelectedFont.GetHashCode());
        }
      }

      // A hide request always passes null, which closes the panel.
      TileViewItem targetItem = e.Show ? item : null;
      PreviewMode previewMode = ConfigManager.Instance.PreviewMode;
      
      if(previewMode == PreviewMode.DocumentList || previewMode == PreviewMode.DocumentTile)
      {
        SetDocInfoTarget(targetItem);
      }
      else
      {
        // Showing starts a throttled info request. SetFontInfoTarget then makes an unthrottled one
        // as well.
        if (e.Show == true)
        {
          AsyncGetFontDetails(true);
        }

        SetFontInfoTarget(targetItem, false);
      }
      
      refreshController.Execute();
    }

    // our global root object needs to know which pane is focused
    private void OnGetFocusedControl(object sender, GetFocusedControlEventArgs e)
    {
      if (ContainsFocus)
      {
        // An answer already set by another pane is kept.
        if (e.FocusedControl == FocusedControlEnum.Unknown)
        {
          e.FocusedControl = FocusedControlEnum.FontPane;

          // The details pane is reported only when it is showing and holds focus itself.
          if (detailsViewItem.TargetItem != null && detailsViewItem.Panel.Visible)
          {
            if (detailsViewItem.Panel.ContainsFocus)
            {
              switch (ConfigManager.Instance.PreviewConfig)
              {
                case PreviewConfigEnum.Documents:
                  e.FocusedControl = FocusedControlEnum.DocumentDetailsPane;
                  break;

                case PreviewConfigEnum.Fonts:
                  e.FocusedControl = FocusedControlEnum.FontDetailsPane;
                  break;

                default:
                  break;
              }
            }
          }
        }
      }
    }

    // faceting was enabled or disable - force a repaint
    private void OnFindConfigChanged(object sender, FindConfigChangedEventArgs e)
    {
      refreshController.Execute();
    }

    // other commands
    private void OnGetIsInfoPanelVisible(object sender, GetIsInfoPaneVisibleEventArgs e)
    {
      e.IsShowing = (detailsViewItem.TargetItem != null && detailsViewItem.Panel.Visible);
      e.CurrentPanel = detailsViewItem.CurrentPanelType;
    }

    private void OnDataChanged(object sender, FontPaneDataChangesEventArgs e)
    {
      // update any items rendered in the font pane
      // data resubmission (through data populate events) will clean up
      // any totals impacted by data changes (but that is still pending)
      foreach (FontDataChangesDO fontData in e.Data.FontDataChanges)
      {
        // Items are matched by hash. Changes for items not currently laid out are ignored until
        // the next full data set.
        FontTileViewItem item = layoutEngine.FindItemByHashCode(fontData.GetHashCode()) as FontTileViewItem;
        if (item != null)
        {
          item.MergeDataFrom(fontData);
        }
      }

      foreach (FamilyDataChangesDO familyData in e.Data.FamilyDataChanges)
      {
        FamilyTileViewItem item = layoutEngine.FindItemByHashCode(familyData.GetHashCode()) as FamilyTileViewItem;
        if (item != null)
        {
          item.MergeDataFrom(familyData);
        }
      }

      refreshController.Execute();
    }

    private void OnFamilyExpansionsUpdated(object sender, FamilyExpansionsUpdatedEventArgs e)
    {
      string receivedTimeStamp = e.Data.ExpansionTimestamp.TimeStamp();
      // Replies carrying any other timestamp are ignored, so only the reply to the latest
      // ToggleFamilyHeader request releases the parked data.
      if (expansionSendDate != null && receivedTimeStamp == expansionSendDate)
      {
        // this is it...we've received a successful update of the expansion data
        expansionSendDate = null;
        if (pendingData != null)
        {
          HashSet<string> updatedExpansions = new HashSet<string>(e.Data.ExpansionKeys);
          foreach (FamilyDO family in pendingData.FontFamilies)
          {
            // The server's expansion keys override the IsExpanded flags in the parked data.
            // Families not listed come out collapsed.
            family.IsExpanded = updatedExpansions.Contains(family.ExpansionKey);
          }

          SetFonts(pendingData);
          pendingData = null;
        }
      }
    }
    #region Tooltip management
    // ***** Tooltip management *****
    // sets the text for the tooltip - don't do anything expensive here, windows.forms.tooltip will 
    // call it a lot
    protected override void ResetTooltip(string text = "", TileViewItem tooltipItem = null)
    {
      if (text == null)
      {
        text = "";
      }

      // don't bother setting the tooltip if nothing has changed
      if (toolTip.GetToolTip(this) != text || lastTooltipItem != tooltipItem)
      {
        // The tooltip is hidden before its text is replaced, so a visible tip does not keep the
        // old text. Unchanged text for the same item skips this, because it runs on every mouse
        // move.
        toolTip.Hide(this); 
        toolTip.SetToolTip(this, text);
      }

      lastTooltipItem = tooltipItem;
    }
    #endregion

    void scrollTimer_Tick(object sender, EventArgs e)
    {
      // The timer is single-shot, so it is disabled before doing the work.
      scrollTimer.Enabled = false;
      PreviewActivateVisibleItems();
    }

    // requests the font info for the details panel, or restarts the throttle timer when throttling
    void AsyncGetFontDetails(bool throttle)
    {
      if (throttle)
      {
        // When throttling, each call restarts the 500 ms wait, and only the last call in a burst
        // requests font info.
        getFontInfoTimer.Reset();
        return;
      }

      FontTileViewItem fontTileViewItem = detailsViewItem.TargetItem as FontTileViewItem;
      // Any pending throttled tick is cancelled, so one selection does not cause a second request.
      getFontInfoTimer.Stop();

      if (fontTileViewItem != null)
      {
        UICoreManager.Instance.GetFontInfo(fontTileViewItem.Font.ID);
      }
    }

    // called after throttle timer delay - request fontproperties and update details pane with their respective rendering glyphs
    void getFontInfoTimer_Tick(object sender, EventArgs e)
    {
      // The info timer is also single-shot.
      getFontInfoTimer.Enabled = false;
      AsyncGetFontDetails(false);
    }

    // called when user has typed one or more characters quickly, we select item that starts with the typed text, if any
    void TypeAheadController_OnSelectItemByPartialName(string itemPartialName)
    {
      string typedStringLowered = itemPartialName.ToLower();
      IList<TileViewItem> allItems = layoutEngine.GetAllSelectableItems(true);

      foreach (TileViewItem item in allItems)
      {
        // The match is case-insensitive, and the first match in layout order wins.
        if (item.DisplayName.ToLower().StartsWith(typedStringLowered))
        {
          this.SelectItem(item);
          this.ScrollItemIntoView(item, ScrollItemBehavior.AlwaysScroll);
          // Focus is taken, so further typing and arrow keys go to this pane.
          this.Focus();

          break;
        }
      }
    }

    // preview the items on the screen
    void PreviewActivateVisibleItems()
    {
      IList<IList<TileViewItem>> rowItems = GetVisibleItems();
      List<int> fonts = new List<int>();
      foreach (IList<TileViewItem> itemsInRow in rowItems)
      {
        foreach (TileViewItem item in itemsInRow)
        {
          FontTileViewItem fontItem = item as FontTileViewItem;
          // While the scroll timer runs, nothing is previewed. Rapid scrolling does not request
          // previews for rows that pass by quickly.
          if (fontItem != null && fontItem.Font.CanPreview && !scrollTimer.Enabled)
          {
            fonts.Add(fontItem.Font.ID);
          }
        }
      }

      if (fonts.Count > 0)
      {
				PreviewActivationManager.Instance.PreviewActivateFonts(fonts);
      }
    }

    #region Public mouse handlers

    Point RelativeToAbsCoords(Point location)
    {
      Point absPoint = location;

      // When Value is 0, no rows are scrolled off, so the point is already absolute.
      if (VScrollbar.Value > 0)
      {
        int scrolledRowsHeight = CalcRowHeights(0, VScrollbar.Value - 1);
        absPoint.Offset(0, scrolledRowsHeight);
      }

      return absPoint;
    }
    
    protected override void HandleLeftMouseButtonDown(MouseEventArgs e)
    {
      if (!layoutEngine.IsEmpty)
      {
        TileViewItem item = GetVisibleItemAt(e.Location);

        // there's no selectable item where we mouse downed
        // we handle selection and drag over selection specially
        if (item == null || (item.IsSelectable == false && dragSelectionPoint == Point.Empty))
        {
          SelectionType rangeType = GetKeyboardSelectionType();

          // these modes leave the old selection
          if (rangeType == SelectionType.Multiple || rangeType == SelectionType.RangeMultiple)
          {
          }
          else
          {
            // all else cancels any existing selection
            SelectAll(SetSelectionTo.Unselected, EventBehavior.Fire);
          }

          // The start is stored in absolute coordinates so that the rectangle stays anchored to
          // the content while autoscroll moves the rows.
          dragSelectionPoint = RelativeToAbsCoords(e.Location);
          // Capturing the mouse keeps move events coming when the pointer leaves the control
          // during a drag. StopDragSelection releases it.
          Capture = true;
        }
      }
    }

    // toggles the activation state of the fonts in a family - called by the family's activation icon
    private void HandleActivationIconClicked(FamilyTileViewItem familyTile)
    {
      List<FontTileViewItem> fontItems = GetFontsInFamily(familyTile);

      ActivationMode mode = familyTile.Family.ActivationModeForToggle;
      bool permanent = KeyboardUtils.ShouldActivatePermanently();
      List<int> fontsToActivate = new List<int>();
      List<int> fontsToDeactivate = new List<int>();

      // Missing fonts open the locate dialog instead of being activated.
      if (mode == ActivationMode.Missing)
      {
        fontsToActivate = (from font in fontItems select font.Font.ID).ToList<int>();
        LocateMissingFontsDialog.RunDialog(fontsToActivate);
      }
      else if ((permanent && mode != ActivationMode.Permanent) || mode == ActivationMode.Inactive)
      {
        fontsToActivate = (from font in fontItems where font.Font.CanActivate select font.Font.ID).ToList<int>();
        if (fontsToActivate.Count > 0)
        {
          // The empty lists are passed for the unused arguments. Only fonts that report
          // CanActivate are sent, and nothing is sent if none qualify.
          UICoreManager.Instance.ActivateFonts(fontsToActivate, fontsToDeactivate, fontsToDeactivate, fontsToDeactivate, permanent, false);
        }
      }
      else
      {
        fontsToDeactivate = (from font in fontItems where font.Font.CanDeactivate select font.Font.ID).ToList<int>();
        if (fontsToDeactivate.Count > 0)
        {
          UICoreManager.Instance.DeactivateFonts(fontsToDeactivate, fontsToActivate, fontsToActivate, fontsToActivate);
        }
      }
    }

    protected override void HandleFavoriteIconClicked(TileViewItem item)
    {
      FamilyTileViewItem familyTile = item as FamilyTileViewItem;
      FontTileViewItem fontTile = item as FontTileViewItem;
      List<int> fontIds = new List<int>();
      bool isFavorite = false;

      if (familyTile != null)
      {
        IEnumerable<int> familyFontIds = from tile in GetFontsInFamily(familyTile) select tile.Font.ID;
        fontIds.AddRange(familyFontIds);
        // For a family, the target state comes from FavoritesToggle. For a single font, the
        // current flag is inverted.
        isFavorite = familyTile.Family.FavoritesToggle;
      }
      else if (fontTile != null)
      {
        fontIds.Add(fontTile.Font.ID);
        isFavorite = !fontTile.Font.IsFavorite;
      }

      // With neither a family nor a font, an empty list is passed with false.
      SetFontsFavorite(fontIds, isFavorite);
    }

    // shows the associated info panel
    protected override void HandleInfoIconClicked(FontTileViewItem fontTile)
    {
      // Clicking the info icon of the current target closes the panel. Any other font opens it on
      // that font.
      FontTileViewItem targetItem = !fontTile.Equals(detailsViewItem.TargetItem) ? fontTile : null;
      SetFontInfoTarget(targetItem, false);
    }

    // shows details or doc preview... name would be better if it were HandleTrackedDocItemClicked
    private void HandleDocRowItemClicked(TrackedDocumentFullRowTileViewItem docItem, Point mousePt)
    {
      Rectangle infoIconRect = ((TrackedDocumentFullRowTileRenderer)docItem.Renderer).GetInfoIconRect();
      // The info icon's hit area is enlarged by 4 px on each side.
      infoIconRect.Inflate(4, 4);

      if(infoIconRect.Contains(mousePt))
      {
        // Clicking the info icon toggles the panel in the same way as for fonts.
        TrackedDocumentFullRowTileViewItem targetItem = !docItem.Equals(detailsViewItem.TargetItem) ? docItem : null;
        SetDocInfoTarget(targetItem);
      }
      else
      {
        HandleItemSelectionClick(docItem);
      }
    }

    private void HandleDocThumbnailItemClicked(TrackedDocumentTileViewItem docItem, Point mousePt)
    {
      Rectangle infoIconRect = ((TrackedDocumentTileRenderer)docItem.Renderer).GetInfoIconRect();

      if(infoIconRect.Contains(mousePt))
      {
        TrackedDocumentTileViewItem targetItem = !docItem.Equals(detailsViewItem.TargetItem) ? docItem : null;
        SetDocInfoTarget(targetItem);
      }
      else
      {
        HandleItemSelectionClick(docItem);
      }
    }

    private bool IsFontInfoTargetFamilyCollapsed()
    {
      bool isFamilyCollapsed = false;

      if (IsFamilyView)
      {
        FontTileViewItem fontItem = detailsViewItem.TargetItem as FontTileViewItem;
        if (fontItem != null)
        {
          GroupedTileViewItem parent = fontItem.Parent;
          isFamilyCollapsed = parent != null && !parent.IsExpanded;
        }
      }
      
      return isFamilyCollapsed;
    }

    // shows details or collapses/expands
    private void HandleFamilyItemClicked(FamilyTileViewItem familyTile, Point mousePt)
    {
      FamilyTileViewItemRenderer renderer = familyTile.Renderer as FamilyTileViewItemRenderer;
      Rectangle activationIconRect = renderer.GetActivationIconRect();
      Rectangle disclosureIconRect = renderer.GetDisclosureIconRect();
      Rectangle favoritesIconRect = renderer.GetFavoritesIconRect();
      
      // give the user a new area that they can hit that goes all the way to the edge of the row
      // on either side and as high as they can hit
      disclosureIconRect.Inflate(4, 4); 

      if (activationIconRect.Contains(mousePt))
      {
        HandleActivationIconClicked(familyTile);
      }
      else if (disclosureIconRect.Contains(mousePt))
      {
        ToggleFamilyHeader(familyTile);

        // When a family collapses, a panel showing one of its fonts is closed, because that font
        // row is no longer displayed.
        if (!familyTile.IsExpanded && IsFontInfoTargetFamilyCollapsed())
        {
          SetFontInfoTarget(null, false);
        }
      }
      else if (favoritesIconRect.Contains(mousePt))
      {
        HandleFavoriteIconClicked(familyTile);
      }
      else if (renderer.ItemClientRectangle.Contains(mousePt))
      {
        HandleItemSelectionClick(familyTile);
      }
    }
    
		// shows tracked doc details pane
    private void HandleTrackedDocItemClicked(TrackedDocumentTileViewItem itemClicked, Point mousePt)
    {
      if (((TrackedDocumentTileRenderer)itemClicked.Renderer).GetInfoIconRect().Contains(mousePt))
      {
        SetDocInfoTarget(itemClicked);
      }
    }

    // called from mouseDownEvent handler, usually this is all that we need to do
    // mouseup happens after drop and for controlled selection operations
    protected override void HandleItemClicked(TileViewItem itemClicked, Point mousePt)
    {
      if (itemClicked != null)
      {
        FontTileViewItem fontRow = itemClicked as FontTileViewItem;
        if (fontRow != null)
        {
          HandleFontItemClicked(fontRow, mousePt);
          return;
        }

        FamilyTileViewItem family = itemClicked as FamilyTileViewItem;
        if (family != null)
        {
          HandleFamilyItemClicked(family, mousePt);
          return;
        }

        TrackedDocumentTileViewItem thumbnail = itemClicked as TrackedDocumentTileViewItem;
        if (thumbnail != null)
        {
          HandleDocThumbnailItemClicked(thumbnail, mousePt);
          return;
        }

        TrackedDocumentFullRowTileViewItem row = itemClicked as TrackedDocumentFullRowTileViewItem;
        if (row != null)
        {
          HandleDocRowItemClicked(row, mousePt);
          return;
        }

        HandleItemSelectionClick(itemClicked);
      }
    }
    #endregion //Public mouse handlers

    // collapses or expands a family
    private void ToggleFamilyHeader(FamilyTileViewItem item)
    {
      bool isExpanding = !item.IsExpanded;
      List<string> keys = new List<string>() { item.Family.ExpansionKey };

      // The flag is changed locally first, so the layout updates at once without waiting for the
      // server reply.
      item.IsExpanded = isExpanding;

      // With the expand-all modifier, every family takes the new state, and all their keys go in
      // the same request. The clicked family's key can appear twice.
      if (KeyboardUtils.ShouldExpandAllFamilyGroups())
      {
        TileViewItem[] items = layoutEngine.GetAllItemsByType<FamilyTileViewItem>(true).ToArray();

        foreach (FamilyTileViewItem family in items)
        {
          family.IsExpanded = isExpanding;
          keys.Add(family.Family.ExpansionKey);
        }
      }

      // A last-selected item that is no longer selected is dropped, so keyboard navigation does
      // not start from it.
      if (lastSelectedItem != null && !lastSelectedItem.IsSelected)
      {
        lastSelectedItem = null;
      }

      suspendPainting = true;
      RecalcScrollbarParams(true);
      // On collapse, the family header is scrolled back into view, because the rows under it
      // vanish and could leave it above the top.
      if (!item.IsExpanded)
      {
        ScrollItemIntoView(item, ScrollItemBehavior.ScrollIfHidden);
      }
      suspendPainting = false;
      PreviewActivateVisibleItems();
      FireSelectionChangedEvent();

      // when the server has updated the expansions w/ the new values, the list will be updated
      expansionSendDate = System.DateTime.UtcNow.TimeStamp();
      UICoreManager.Instance.SetFamiliesExpanded(keys, isExpanding, expansionSendDate);
    }

    // follows an update containing new font or doc pane data
    // will restore selected items and/or make sure one item is displayed
    // if one of the restored selection items was the last selected or
    // the info pane item, then keep the selection visible, else if there's
    // still a selection visible, keep that, otherwise, show the top of th elist
    private void RestoreSelection(ISet<TileViewItem> selectedItems)
    {
      TileViewItem newLastSelectedTarget = null;
      TileViewItem newInfoPanelTarget = null;
      TileViewItem newVisibleOrSelectedItem = null;
      IList<TileViewItem> scrollableItems = layoutEngine.GetAllSelectableItems(true);
      ScrollItemBehavior scrollBehavior = ScrollItemBehavior.DontScroll;
      // The window focus is saved here and restored at the end, so that SetInfoPanelTargetItem and
      // scrolling cannot move keyboard focus while data is replaced.
      System.IntPtr focus = Win32.PInvoke.GetFocus();
      
      // Only selectable items are restored. A previously selected item missing from the new data
      // is simply lost.
      foreach (TileViewItem item in scrollableItems)
      {
        if (selectedItems.Contains(item))
        {
          item.IsSelected = true;
          // The first selected item in layout order is the last fallback for scrolling.
          if (newVisibleOrSelectedItem == null) // if we have a match for last selected or the targetItem, use that instead
          {
            newVisibleOrSelectedItem = item;
          }
        }

        if (item.Equals(lastSelectedItem))
        {
          newLastSelectedTarget = item;
        } 
        
        if (item.Equals(detailsViewItem.TargetItem))
        {
          newInfoPanelTarget = item;
        }

      }

      lastSelectedItem = newLastSelectedTarget;
      // A null target hides the info panel. The panel survives a refresh only if its item is still
      // present.
      SetInfoPanelTargetItem(newInfoPanelTarget);

      // Scrolling only happens after a library selection change. Routine data refreshes keep the
      // current scroll position.
      if (libraryPaneSelectionPending)
      {
        if (newInfoPanelTarget != null)
        {
          scrollBehavior = ScrollItemBehavior.AlwaysScroll;
        }
        else if (newLastSelectedTarget != null || newVisibleOrSelectedItem != null)
        {
          scrollBehavior = ScrollItemBehavior.ScrollIfPartiallyVisible;
        }
      }

      if (scrollBehavior == ScrollItemBehavior.DontScroll)
      {
        if (libraryPaneSelectionPending)
        {
          VScrollbar.Value = 0;
        }
      }
      else
      {
        // The preference order is the info panel item, then the last selected item, then the first
        // selected item.
        ScrollItemIntoView(newInfoPanelTarget ?? newLastSelectedTarget ?? newVisibleOrSelectedItem, scrollBehavior);
      }

      Win32.PInvoke.SetFocus(focus);
    }

    // draws the owner drawn tooltip
    private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
    {
      e.DrawBackground();
      e.DrawBorder();
      TextRenderer.DrawText(e.Graphics, tooltipText, e.Font, e.Bounds, Color.Black);
    }

    private bool CanUpdateRenderersInPlace(PreviewMode oldMode, PreviewMode newMode)
    {
      bool inPlaceOK = false;
      switch(oldMode)
      {
        case PreviewMode.TileView:
        case PreviewMode.ABC123:
        case PreviewMode.QuickType:
        case PreviewMode.Waterfall:
          // The font modes can switch among themselves in place. Switching to a document mode
          // cannot.
          inPlaceOK = (newMode != PreviewMode.DocumentList && newMode != PreviewMode.DocumentTile);
          break;

        case PreviewMode.DocumentList:
        case PreviewMode.DocumentTile:
          inPlaceOK = (newMode == PreviewMode.DocumentList || newMode == PreviewMode.DocumentTile);
          break;
      }

      return inPlaceOK;
    }

    // draws null state (x docs or x fonts chosen) or the drop here to add fonts (or docs) message
		void DrawEmptyState(System.Drawing.Graphics graphics)
    {
      bool isTrackedDocMode = (ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Documents);
      bool filteringActive = ConfigManager.Instance.IsQuickFindActive || ConfigManager.Instance.IsAdvancedFindActive;
      // While a quick or advanced find is active, the drop prompt is replaced by the "no items"
      // text, because the emptiness comes from the filter.
      bool canDropFiles = this.CanDropFiles() && !(filteringActive);

      if (canDropFiles)
      {
        FontPaneEmptyState.Mode mode = isTrackedDocMode ? FontPaneEmptyState.Mode.DropDocument : FontPaneEmptyState.Mode.DropFont;
				emptyStatePanel.Visible = true;
				emptyStatePanel.SetMode(mode);
      }
      else
      {
        StringFormat format = new StringFormat();
        string message = isTrackedDocMode ? SuitcaseResources.SelectionContainsNoTrackedDocuments : SuitcaseResources.SelectionContainsNoFonts;
        format.LineAlignment = StringAlignment.Center;
        format.Alignment = StringAlignment.Center;
        format.FormatFlags = StringFormatFlags.LineLimit;
        // One centered line in the caption font. Overflow is trimmed with an ellipsis.
        format.Trimming = StringTrimming.EllipsisPath;
        
        graphics.DrawString(message, SystemFonts.CaptionFont, SystemBrushes.ControlText, new RectangleF(0, 0, this.CalcClientWidth(), this.Height), format);
				emptyStatePanel.Visible = false;
      }
    }

		bool CanDropFiles()
		{
			PreviewConfigEnum config = ConfigManager.Instance.PreviewConfig;
			bool canDropFiles = false;
			switch (config)
			{
				// Modes other than Documents and Fonts never accept dropped files.
				case PreviewConfigEnum.Documents:
					canDropFiles = EnablementManager.Instance.Enable(EnablementManager.Action.AddDocuments);
					break;
				case PreviewConfigEnum.Fonts:
					canDropFiles = EnablementManager.Instance.Enable(EnablementManager.Action.AddFonts);
					break;
			}

			return canDropFiles;
		}	

    /////////////////////////////
    // rendering
    /////////////////////////////
    private void UpdatePreviewMode()
    {
      UpdateRenderers();

      // Cached list-view items are not all laid out, so their renderers are recreated separately.
      foreach (KeyValuePair<int, TileViewItem> lookup in cachedItemLookup)
      {
        lookup.Value.Renderer = lookup.Value.CreateRenderer(this);
      }

      switch (ConfigManager.Instance.PreviewMode)
      {
        case PreviewMode.TileView:
        case PreviewMode.ABC123:
        case PreviewMode.QuickType:
        case PreviewMode.Waterfall:
          suspendPainting = true;

          RecalcScrollbarParams(true);
          PreviewActivateVisibleItems();
          // The item kept in view is the panel target, then the last selected item, then the
          // keyboard focus item.
          ScrollItemIntoView(detailsViewItem.TargetItem ?? lastSelectedItem ?? keyboardFocusItem, ScrollItemBehavior.AlwaysScroll);

          suspendPainting = false;
          break;

        case PreviewMode.DocumentList:
        case PreviewMode.DocumentTile:
          // Document modes drop the current layout. The pane stays empty until document data
          // arrives through SetDocuments.
          layoutEngine.Clear();
          break;

        default:
          break;
      }

      refreshController.Execute();
    }

    #region Dispose override

    /// <summary>
    /// Clean up any resources being used
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }
} 
