using Suitcase.DataObjects;

namespace Suitcase
{
	public class UpdateLibraryPaneEventArgs : DataObjectEventArgs
	{
		public new LibrariesAndSetsDO Data
		{
			get
			{
				return dataObject as LibrariesAndSetsDO;
			}
		}

	} // end ::class -- UpdateLibraryPaneEventArgs

} // end ::namespace -- Suitcase
