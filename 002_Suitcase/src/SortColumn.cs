/*
 * Sort keys for columns, with Unknown at -1 and Name at zero.
 */
namespace Suitcase
{
	public enum SortColumn
	{
		Unknown = -1,
		Name,
		Foundry,
		Type,
		Activation,
		Favorite,
		DateAdded,
		Classification,
		LastModified,
		PostscriptName
	}
}
