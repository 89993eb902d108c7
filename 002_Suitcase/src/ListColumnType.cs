namespace Suitcase
{
    /// <summary>
    /// What a list view column shows.
    /// </summary>
    public enum ListColumnType
    {
        ColumnIsAttribOrChannel
    }
}
