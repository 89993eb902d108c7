/*
 * The direction of a sort, with Ascending as the zero default.
 */
namespace Suitcase
{
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
