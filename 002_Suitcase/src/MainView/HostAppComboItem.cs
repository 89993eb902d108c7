using Suitcase.DataObjects;

namespace Suitcase.MainView
{
    /// <summary>
    /// Host app combo box entry pairing display text with the host app type.
    /// </summary>
    class HostAppComboItem
    {
        public HostAppComboItem(string name, HostAppEnum hostAppType)
        {
            Name = name;
            HostAppType = hostAppType;
        }

        public string Name { get; set; }
        public HostAppEnum HostAppType { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
