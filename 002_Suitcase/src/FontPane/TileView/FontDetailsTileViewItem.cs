/*
 * Wraps a FontDetailsPanel user control as a non-selectable tile, forwarding font data and event
 * registration straight to the panel and supplying a FontDetailsTileViewItemRenderer for drawing.
 */
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.TileView
{
  class FontDetailsTileViewItem : DetailsTileViewItem
  {
	public FontDetailsTileViewItem (UserControl panel)
		: base (panel)
	{
	  this.IsSelectable = false;
	}
	//-----
	public FontInfoDO FontInfo
	{
	  get {return this.FontDetailsPanel.FontInfo;}
	  set { this.FontDetailsPanel.FontInfo = value;}
	}
	//-----
	public Suitcase.DataObjects.FontDO FontDO
	{
		set {this.FontDetailsPanel.SetFont (value);}
	}
	//-----
	public override string DisplayName
	{
	  get
	  {
		return (string.Empty);
	  }
	}
	//
	//	overrides
	//
	public override TileViewItemRenderer CreateRenderer(TileViewBase view)
	{
	  return (new FontDetailsTileViewItemRenderer(this, view));
	}
	//-----
	public override void RegisterEvents()
	{
	  this.FontDetailsPanel.RegisterEvents();
	}
	//-----
	public FontDetailsPanel FontDetailsPanel
	{
	  // Requires the panel passed to the constructor to be a FontDetailsPanel; for any other
	  // control this is null and the forwarding members fail.
	  get {return (this.panel as FontDetailsPanel);}
	}
  }
}
