/*
 * Preview modes numbered explicitly from 20 through 27 rather than from zero.
 */
namespace Suitcase
{
    public enum PreviewMode
    {
        TileView = 20,
        ABC123 = 21,
        QuickType = 22,
        Waterfall = 23,
        DocumentTile = 24,
        DocumentList = 25,
        SortedAlpha = 26,
        SortedInstalled = 27
    }
}
