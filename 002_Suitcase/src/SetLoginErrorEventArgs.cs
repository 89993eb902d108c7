using Suitcase.DataObjects;

namespace Suitcase
{
	public class SetLoginErrorEventArgs : DataObjectEventArgs
	{
		public new LoginErrorDO Data
		{
			get
			{
				return dataObject as LoginErrorDO;
			}
		}

	} // end ::class -- SetLoginErrorEventArgs

} // end ::namespace -- Suitcase
