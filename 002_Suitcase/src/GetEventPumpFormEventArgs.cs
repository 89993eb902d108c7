using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetEventPumpFormEventArgs : DispatcherEventArgs
	{
		/// <summary>
		/// Left null until a listener answers the request by setting it.
		/// </summary>
		public Form EventPumpForm
		{
			get;
			set;
		}

    } // end ::class -- GetEventPumpFormEventArgs

} // end ::namespace -- Suitcase
