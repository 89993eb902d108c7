/*
 * The read-only Data property casts dataObject to GoogleFontsEnabledDO; a null or differently
 * typed object yields null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GoogleFontsEnabledChangedEventArgs : DataObjectEventArgs
	{
		public GoogleFontsEnabledDO Data
		{
			get
			{
				return dataObject as GoogleFontsEnabledDO;
			}
		}

	} // end ::class -- GoogleFontsEnabledChangedEventArgs

} // end ::namespace -- Suitcase
