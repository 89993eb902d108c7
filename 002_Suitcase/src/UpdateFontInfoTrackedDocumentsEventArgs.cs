/*
 * Data returns dataObject as FontInfoTrackedDocumentsTabDO and yields null on a type mismatch or
 * an empty field.
 */
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontInfoTrackedDocumentsEventArgs : DataObjectEventArgs
	{
		public FontInfoTrackedDocumentsTabDO Data
		{
			get
			{
				return dataObject as FontInfoTrackedDocumentsTabDO;
			}
		}
	}
}
