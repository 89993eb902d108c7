/*
 * Data exposes dataObject as AdvancedFindLibrariesDO, or null when the types differ.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetAdvancedFindLibrariesEventArgs : DataObjectEventArgs
	{
		public AdvancedFindLibrariesDO Data
		{
			get
			{
				return dataObject as AdvancedFindLibrariesDO;
			}
		}
	}
}
