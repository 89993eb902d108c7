/*
 * Carries a PrefsDO in Prefs. The parameterless constructor leaves Prefs null until a caller sets
 * it.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class PrefsChangedEventArgs : DispatcherEventArgs
	{
		public PrefsChangedEventArgs()
		{
		}

		public PrefsChangedEventArgs(PrefsDO prefs)
		{
			Prefs = prefs;
		}

		public PrefsDO Prefs
		{
			get;
			set;
		}
	}
}
