/*
 * Pairs a display name with the value it stands for, as used by the find panel's criteria
 * drop-down.
 */
namespace Suitcase.MainView.Find
{
    class DropListItem
    {
        public DropListItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
