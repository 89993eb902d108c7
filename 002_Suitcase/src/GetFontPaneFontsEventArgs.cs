/*
 * The constructor seeds Fonts with an empty HashSet, so it is non-null until the public setter
 * replaces it, and duplicate FontDO entries collapse into one.
 */
using Suitcase.DataObjects;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetFontPaneFontsEventArgs : DispatcherEventArgs
	{
		public GetFontPaneFontsEventArgs()
		{
			Fonts = new HashSet<FontDO>();
		}

		public ISet<FontDO> Fonts
		{
			get;
			set;
		}

    } // end ::class -- GetFontPaneFontsEventArgs

} // end ::namespace -- Suitcase
