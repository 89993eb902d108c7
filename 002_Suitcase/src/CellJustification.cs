namespace Suitcase
{
    /// <summary>
    /// How a list view cell lines up its text.
    /// </summary>
    public enum CellJustification
    {
        LeftJustify
    }
}
