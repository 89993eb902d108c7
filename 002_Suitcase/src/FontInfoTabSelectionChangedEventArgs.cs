using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// SelectedTab holds a DetailsPanelType value.
	/// </summary>
	public class FontInfoTabSelectionChangedEventArgs : DispatcherEventArgs
	{
		public FontInfoTabSelectionChangedEventArgs(int selectedTab)
		{
			SelectedTab = selectedTab;
		}

		public int SelectedTab { get; private set; }

	} // end ::class -- FontInfoTabSelectionChangedEventArgs

} // end ::namespace -- Suitcase
