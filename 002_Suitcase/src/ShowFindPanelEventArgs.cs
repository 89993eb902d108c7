/*
 * Show and FindMode default to false and to default(FindMode). The bool constructor sets only Show
 * and leaves FindMode at its default.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowFindPanelEventArgs : DispatcherEventArgs
	{
		public ShowFindPanelEventArgs()
		{
		}

		public ShowFindPanelEventArgs(bool show)
		{
			Show = show;
		}

		public FindMode FindMode
		{
			get;
			set;
		}

		public bool Show
		{
			get;
			set;
		}
	}
}
