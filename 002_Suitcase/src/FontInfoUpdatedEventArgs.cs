/*
 * Gives listeners the font info inside the message's root object, or null when there is none.
 */
using Suitcase.DataObjects;

namespace Suitcase
{
	public class FontInfoUpdatedEventArgs : DataObjectEventArgs
	{
		public new FontInfoDO Data
		{
			get
			{
				FontInfoRootDO root = dataObject as FontInfoRootDO;
				return (root != null) ? root.Data : null;
			}
		}

	} // end ::class -- FontInfoUpdatedEventArgs

} // end ::namespace -- Suitcase
