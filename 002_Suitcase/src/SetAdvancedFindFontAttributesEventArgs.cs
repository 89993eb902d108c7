/*
 * Data reads the inherited dataObject as FontAttributesDO and returns null on a mismatch.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetAdvancedFindFontAttributesEventArgs : DataObjectEventArgs
	{
		public FontAttributesDO Data
		{
			get
			{
				return dataObject as FontAttributesDO;
			}
		}
	}
}
