/*
 * Data exposes dataObject as a PrefsDO, or null when it is not one.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetPrefsEventArgs : DataObjectEventArgs
	{
		public PrefsDO Data
		{
			get
			{
				return dataObject as PrefsDO;
			}
		}
	}
}
