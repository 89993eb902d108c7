/*
 * Base for tile renderers. The constructor links the renderer to its item by setting
 * item.Renderer, OnPaint records the paint rectangle as ItemBounds, and ItemClientRectangle
 * derives the inner area from it with the subclass's Padding. Subclasses supply size, padding,
 * cursor handling and the drawing itself.
 */
namespace Suitcase.FontPane.TileView
{
  using System.Drawing;
  using System.Windows.Forms;

  public abstract class TileViewItemRenderer
  {
	//
	//	public definitions
	//
	public static readonly int FullWidth = -1;
	//
	//	public properties
	//
	public Rectangle  ItemBounds
	{
	  get;
	  set;
	}
	//-----
	public Rectangle ItemClientRectangle
	{
	  get
	  {
		Rectangle clientRect = this.ItemBounds;
		// Inflate with negative sums shrinks each side by the whole horizontal or vertical
		// padding. With Padding(3), width 146 becomes 146 - 2×6 = 134.
		clientRect.Inflate
		(
		  -this.Padding.Horizontal,
		  -this.Padding.Vertical
		);

		return (clientRect);
	  }
	}
	//-----
	public abstract Padding Padding
	{
	  get;
	}
	//-----
	public abstract int ItemHeight
	{
	  get;
	}
	//-----
	public abstract int ItemWidth
	{
	  get;
	}
	//
	//	public methods
	//
	public TileViewItemRenderer(TileViewItem item, TileViewBase view)
	{
	  this.item = item;
	  this.view = view;
	  // Creating a renderer is enough to attach it, so item code that reads Renderer sees the
	  // latest one made.
	  item.Renderer = this;
	}
	//-----
	public virtual int GetDetailArrowXCoord()
	{
	  Rectangle clientRect = this.ItemClientRectangle;
	  // The horizontal center of the client area.
	  return clientRect.Left + (clientRect.Width / 2);
	}
	//-----
	public abstract void SetCursor(Point mousePos);
	//-----
	public virtual void OnPaint(Rectangle rect, Graphics gdc)
	{
	  // Overrides must call this before computing geometry, since ItemClientRectangle reads
	  // ItemBounds.
	  this.ItemBounds = rect;
	}
	//
	//	protected data
	//
	protected TileViewItem item;
	protected TileViewBase view;
  }
}
