using System.Collections.Generic;
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	/// <summary>
	/// Query args: the font pane fills in its selected fonts.
	/// </summary>
	public class GetSelectedFontsEventArgs : DispatcherEventArgs
	{
		public ISet<FontDO> SelectedFonts { get; set; } = new HashSet<FontDO>();

	} // end ::class -- GetSelectedFontsEventArgs

} // end ::namespace -- Suitcase
