/*
 * Identifies details panel tabs; Unknown is -1 and the real tabs count from zero.
 */
namespace Suitcase
{
    public enum DetailsPanelType
    {
        Unknown = -1,
        Info = 0,
        Preview = 1,
        QuickMatch = 2,
        GlyphView = 3,
        DocInfo = 4,
        DocFontUsage = 5,
        FontInfoDocUsage = 6
    }
}
