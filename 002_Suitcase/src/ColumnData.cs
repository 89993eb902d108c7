namespace Suitcase
{
    /// <summary>
    /// Kept in a list view column header's Tag. AttributesListView edits only the cells of columns
    /// whose ColumnData is editable, or that carry no ColumnData.
    /// </summary>
    public class ColumnData
    {
        public ColumnData(string name, ListColumnType columnType, CellJustification justification, bool editable)
        {
            Name = name;
            ColumnType = columnType;
            Justification = justification;
            Editable = editable;
        }

        public string Name { get; private set; }
        public ListColumnType ColumnType { get; private set; }
        public CellJustification Justification { get; private set; }
        public bool Editable { get; private set; }
    }
}
