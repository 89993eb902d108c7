using Suitcase.DataObjects;

namespace Suitcase
{
	public class ShowMainViewEventArgs : DataObjectEventArgs
	{
		public new ShowViewDO Data
		{
			get
			{
				return dataObject as ShowViewDO;
			}
		}

	} // end ::class -- ShowMainViewEventArgs

} // end ::namespace -- Suitcase
