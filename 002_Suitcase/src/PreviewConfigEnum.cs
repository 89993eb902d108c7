/*
 * Picks the Documents or the Fonts preview configuration.
 */
namespace Suitcase
{
	public enum PreviewConfigEnum
	{
		Documents,
		Fonts
	}
}
