/*
 * Preference identifiers with explicit values, so reordering never renumbers them.
 */
namespace Suitcase
{
	public enum PrefKeys
	{
		CheckForUpdates = 0,
		SendMetrics = 1,
		AddFontsInPlace = 2,
		EnableGoogleFonts = 3
	}
}
