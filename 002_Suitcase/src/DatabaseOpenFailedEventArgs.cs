using Suitcase.DataObjects;

namespace Suitcase
{
	public class DatabaseOpenFailedEventArgs : DataObjectEventArgs
	{
		public new ErrorDO Data
		{
			get
			{
				return dataObject as ErrorDO;
			}
		}

	} // end ::class -- DatabaseOpenFailedEventArgs

} // end ::namespace -- Suitcase
