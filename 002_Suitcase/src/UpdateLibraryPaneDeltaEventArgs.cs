using Suitcase.DataObjects;

namespace Suitcase
{
	public class UpdateLibraryPaneDeltaEventArgs : DataObjectEventArgs
	{
		public new DataChangeRootDO Data
		{
			get
			{
				return dataObject as DataChangeRootDO;
			}
		}

	} // end ::class -- UpdateLibraryPaneDeltaEventArgs

} // end ::namespace -- Suitcase
