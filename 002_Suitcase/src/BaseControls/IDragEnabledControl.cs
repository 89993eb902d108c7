/*
 * The contract a control fills to take part in drag and drop: item count, permission to start,
 * drop effect and payload.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
	public interface IDragEnabledControl
	{
		int GetDragItemCount();
		bool AllowDrag(Point pt);
		DragDropEffects GetDropEffect(Point pt, IDataObject draggedItems);
		DragData GetDragDropData();
	}
}
