/*
 * Data reinterprets the inherited dataObject as ExcludePersonalLibrariesDO; any other stored type,
 * or none at all, reads as null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ExcludePersonalLibrariesChangedEventArgs : DataObjectEventArgs
	{
		public ExcludePersonalLibrariesDO Data
		{
			get
			{
				return dataObject as ExcludePersonalLibrariesDO;
			}
		}

	} // end ::class -- ExcludePersonalLibrariesChangedEventArgs

} // end ::namespace -- Suitcase
