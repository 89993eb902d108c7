using Suitcase.DataObjects;

namespace Suitcase
{
	public class ShowLoginViewEventArgs : DataObjectEventArgs
	{
		public new ShowViewDO Data
		{
			get
			{
				return dataObject as ShowViewDO;
			}
		}

	} // end ::class -- ShowLoginViewEventArgs

} // end ::namespace -- Suitcase
