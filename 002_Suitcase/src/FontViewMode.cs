/*
 * Chooses between the split and full font view layouts.
 */
namespace Suitcase
{
    public enum FontViewMode
    {
        SplitView,
        FullView
    }
}
