/*
 * Typed view over dataObject: Data casts it to DisplayReachOutMessageDO and returns null when the
 * cast does not match.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class DisplayReachOutMessageEventArgs : DataObjectEventArgs
	{
		public DisplayReachOutMessageDO Data
		{
			get
			{
				return dataObject as DisplayReachOutMessageDO;
			}
		}

	} // end ::class -- DisplayReachOutMessageEventArgs

} // end ::namespace -- Suitcase
