using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Request event with no message handler; listeners fill the selected documents set.
	/// </summary>
	public class GetSelectedTrackedDocumentsEvent : AutoBroadcaster<GetSelectedTrackedDocumentsEventArgs>
	{

	} // end ::class -- GetSelectedTrackedDocumentsEvent

} // end ::namespace -- Suitcase
