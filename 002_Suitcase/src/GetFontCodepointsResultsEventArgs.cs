/*
 * Data gives the message's data object as GetFontCodepointsResponseDO, or null when it holds
 * another type.
 */
using Suitcase.DataObjects;

namespace Suitcase
{
	public class GetFontCodepointsResultsEventArgs : DataObjectEventArgs
	{
		public new GetFontCodepointsResponseDO Data
		{
			get
			{
				return dataObject as GetFontCodepointsResponseDO;
			}
		}

	} // end ::class -- GetFontCodepointsResultsEventArgs

} // end ::namespace -- Suitcase
