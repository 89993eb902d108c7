/*
 * Font file formats, with None as the zero default value.
 */
namespace Suitcase
{
    public enum FontFileType
    {
        None,
        TrueType,
        OpenType,
        PostScript,
        TrueTypeCollection
    }
}
