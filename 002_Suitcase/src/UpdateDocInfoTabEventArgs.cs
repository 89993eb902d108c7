/*
 * Data exposes the inherited dataObject as FontInfoSelectedTabDO, or null if the stored object is
 * any other type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateDocInfoTabEventArgs : DataObjectEventArgs
	{
		public FontInfoSelectedTabDO Data
		{
			get
			{
				return dataObject as FontInfoSelectedTabDO;
			}
		}

	} // end ::class -- UpdateDocInfoTabEventArgs

} // end ::namespace -- Suitcase
