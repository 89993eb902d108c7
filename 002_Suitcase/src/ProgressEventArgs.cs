using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ProgressEventArgs : DataObjectEventArgs
	{
		public ProgressDO Data
		{
			get
			{
				// Null when the payload is missing or not a ProgressDO.
				return dataObject as ProgressDO;
			}
		}

	} // end ::class -- ProgressEventArgs

} // end ::namespace -- Suitcase
