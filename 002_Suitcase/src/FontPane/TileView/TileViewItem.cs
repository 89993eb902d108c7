using System;
using System.Drawing;

namespace Suitcase.FontPane.TileView
{
    public abstract class TileViewItem
    {
		#region Constructors

        public TileViewItem()
        {
        }

		#endregion

		#region Public Methods

        public abstract TileViewItemRenderer CreateRenderer(TileViewBase view) ; 

		#endregion

		#region Properties

        /// <summary>
        /// Gets the name to be used when displaying the item in the 
        /// tile view.
        /// </summary>
        public abstract String DisplayName { get; }

        /// <summary>
        /// Gets/sets the renderer that will be used to draw this
        /// item.  This will be null if the current view does not
        /// have visible items.
        /// </summary>
        public TileViewItemRenderer Renderer { get; set; }

        /// <summary>
        /// Gets/sets the logical row that this item is in. This will
        /// always be zero if the view is in GroupLayout.AllItems.
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Gets/sets the logical column that this item is in. This will
        /// always be zero if the view is in GroupLayout.AllItems.
        /// </summary>
        public int Column { get; set; }

        

        /// <summary>
        /// Gets/sets the row that the view has to be scrolled to for
        /// this item to be visible, scrolled as its top row.  This 
        /// will always be zero if the view is in GroupLayout.AllItems.
        /// </summary>
        public int ScrollRow { get; set; }

        /// <summary>
        /// Returns true if this item is logically before/above 'item'.  This
        /// takes into account the way an item is reflowed to maintain the
        /// proper flow of a non-left-aligned group layout.
        /// </summary>
        public Boolean IsItemAbove(TileViewItem item)
        {
            // Orders by row first, then by column within the same row; an item in an earlier row
            // counts as above even when its column is larger.
            return this.Row < item.Row || (this.Row == item.Row && this.Column < item.Column);
        }

        /// <summary>
        /// Returns true if this item may be selected by the end user.
        /// </summary>
        public bool IsSelectable { get; protected set; }

        /// <summary>
        /// Returns true if it's possible to scroll this item into view
        /// with a mouse wheel or left/right arrow keys.
        /// </summary>
        public bool IsScrollable { get; protected set; }

        /// <summary>
        /// Gets/sets whether this item is selected.
        /// </summary>
        public virtual bool IsSelected { get; set; }

        /// <summary>
        /// Gets/sets whether this item has been selected by resizing
        /// a drag-select rectangle.
        /// </summary>
        public virtual bool IsDragSelected { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the tooltip text for the given mousePoint location.  This location
        /// is relative to the upper left corner of the parent control.
        /// </summary>
        public virtual string GetTooltipText(Point mouseLocation)
		{
            // Items give no tooltip unless a subclass overrides this.
            return string.Empty;
		}
        public string ID { get; set; }

        /// <summary>
        /// ID must be set before this is called, or hashing throws.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        /// <summary>
        /// Equality is by ID alone, so two items with the same ID count as equal even if they are
        /// of different subclasses or hold different data; a null or non-item argument is never
        /// equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            Boolean retval = false;
            TileViewItem item = obj as TileViewItem;
            if (item != null)
            {
                retval = (item.ID == this.ID);
            }

            return retval;
        }

		#endregion
    }
}
