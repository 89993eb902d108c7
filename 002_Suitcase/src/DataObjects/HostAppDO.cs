/*
 * Enumerates known host applications and the ways to locate them, each with Unknown as zero.
 */
namespace Suitcase.DataObjects
{
	public enum HostAppLocatorHintEnum
	{
		Unknown,
		RegKey,
		ProgramFiles,
		ProgramFiles32,
		StartMenu
	}

	public enum HostAppEnum
	{
		Unknown,
		AfterEffects,
		Illustrator,
		InCopy,
		InDesign,
		Photoshop,
		Quark,
		SkyFonts,
		ArtProPlus,
		AffinityDesigner,
		AffinityPhoto
	}
}
