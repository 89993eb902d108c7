/*
 * These args give typed access to dataObject as FamilyExpansionsUpdatedDO; Data is null when the
 * stored object has another type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FamilyExpansionsUpdatedEventArgs : DataObjectEventArgs
	{
		public FamilyExpansionsUpdatedDO Data
		{
			get
			{
				return dataObject as FamilyExpansionsUpdatedDO;
			}
		}

	} // end ::class -- FamilyExpansionsUpdatedEventArgs

} // end ::namespace -- Suitcase
