using Suitcase.DataObjects;

namespace Suitcase
{
	public class GetCodepointDataResultsEventArg : DataObjectEventArgs
	{
		public new GetCodepointDataResponseDO Data
		{
			get
			{
				return dataObject as GetCodepointDataResponseDO;
			}
		}

	} // end ::class -- GetCodepointDataResultsEventArg

} // end ::namespace -- Suitcase
