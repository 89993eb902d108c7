using Suitcase.DataObjects;

namespace Suitcase
{
	public class GetQuickMatchResultsEventArgs : DataObjectEventArgs
	{
		public new QuickMatchResponseDO Data
		{
			get
			{
				return dataObject as QuickMatchResponseDO;
			}
		}

	} // end ::class -- GetQuickMatchResultsEventArgs

} // end ::namespace -- Suitcase
