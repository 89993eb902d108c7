/*
 * Names the two clipboard commands, Copy and Paste, as enum values.
 */
namespace Suitcase
{
	public enum Commands
	{
		Copy,
		Paste
	}
}
