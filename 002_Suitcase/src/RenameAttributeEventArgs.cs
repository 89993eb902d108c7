/*
 * Data returns dataObject cast to RenameAttributeEventDO; a mismatched or absent object comes back
 * as null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class RenameAttributeEventArgs : DataObjectEventArgs
	{
		public RenameAttributeEventDO Data
		{
			get
			{
				return dataObject as RenameAttributeEventDO;
			}
		}

	} // end ::class -- RenameAttributeEventArgs

} // end ::namespace -- Suitcase
