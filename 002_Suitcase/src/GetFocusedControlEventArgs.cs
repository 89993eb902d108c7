using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Query args: the control that has the focus fills in FocusedControl.
	/// </summary>
	public class GetFocusedControlEventArgs : DispatcherEventArgs
	{
		public FocusedControlEnum FocusedControl { get; set; }

	} // end ::class -- GetFocusedControlEventArgs

} // end ::namespace -- Suitcase
