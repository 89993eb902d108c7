/*
 * Data casts the stored dataObject to OpenConnectBrowserDO and returns null otherwise.
 */
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	public class OpenConnectBrowserEventArgs : DataObjectEventArgs
	{
		public OpenConnectBrowserDO Data
		{
			get
			{
				return dataObject as OpenConnectBrowserDO;
			}
		}
	}
}
