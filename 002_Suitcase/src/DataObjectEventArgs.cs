using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Base of the args that carry a core message's data object; subclasses hide Data with a
	/// typed view.
	/// </summary>
	public class DataObjectEventArgs : DispatcherEventArgs
	{
		protected object dataObject;

		public object Data
		{
			get
			{
				return dataObject;
			}
		}

		public void SetDataObject(object dataObject)
		{
			this.dataObject = dataObject;
		}

	} // end ::class -- DataObjectEventArgs

} // end ::namespace -- Suitcase
