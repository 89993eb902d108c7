/*
 * Paints a centered prompt whose text depends on the mode and passes every drag event to the
 * parent control. The mode starts as DropFont.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
	/// <summary>
	/// Covers an empty font pane with a prompt to add fonts or documents. Drags and drops over it
	/// are handed to the pane beneath, which does the adding.
	/// </summary>
	public class FontPaneEmptyState : Control
	{
		/// <summary>
		/// DropDocument shows the no-documents text; DropFont shows the add-fonts text.
		/// </summary>
		public enum Mode
		{
			DropFont,
			DropDocument
		}

		private Mode mode = Mode.DropFont;

		public FontPaneEmptyState()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			// Without AllowDrop no drag event reaches this control, so none would be passed on.
			AllowDrop = true;
		}

		public void SetMode(Mode mode)
		{
			if (this.mode != mode)
			{
				this.mode = mode;
				// Repaints only on a real change of mode.
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			string message = (mode == Mode.DropDocument) ? SuitcaseResources.NoDocumentsYet : SuitcaseResources.Wizard_AddFontsButton;
			// WordBreak wraps a long prompt inside the control rather than cutting it.
			TextRenderer.DrawText(e.Graphics, message, SystemFonts.CaptionFont, ClientRectangle, SuitcaseColors.DarkGrayText,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}

		#region Drops go to the pane beneath

		/// <summary>
		/// The base is not called, so this control raises no drag events of its own.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs e)
		{
			// The cast reaches Control's explicit IDropTarget members, which run the parent's own
			// drag handling with these same args.
			IDropTarget target = Parent;
			if (target != null)
			{
				target.OnDragEnter(e);
			}
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			IDropTarget target = Parent;
			if (target != null)
			{
				target.OnDragOver(e);
			}
		}

		protected override void OnDragLeave(System.EventArgs e)
		{
			IDropTarget target = Parent;
			if (target != null)
			{
				target.OnDragLeave(e);
			}
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			IDropTarget target = Parent;
			if (target != null)
			{
				target.OnDragDrop(e);
			}
		}

		#endregion
	}
}
