/*
 * Names the pane or tile holding focus; Unknown is zero, the default.
 */
namespace Suitcase
{
    public enum FocusedControlEnum
    {
        Unknown,
        GlyphTile,
        LibraryPane,
        FontPane,
        DocumentDetailsPane,
        FontDetailsPane,
        FontColumnViewPane
    }
}
