using Suitcase.DataObjects;

namespace Suitcase
{
	public class SetSuppressedDialogStateEventArgs : DataObjectEventArgs
	{
		public new SuppressDialogResponseDO Data
		{
			get
			{
				return dataObject as SuppressDialogResponseDO;
			}
		}

	} // end ::class -- SetSuppressedDialogStateEventArgs

} // end ::namespace -- Suitcase
