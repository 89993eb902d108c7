/*
 * The Data property reads the inherited dataObject field as an ActivationFontThresholdWarningDO;
 * it gives null when the field holds nothing or another type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ActivationFontThresholdWarningEventArgs : DataObjectEventArgs
	{
		public ActivationFontThresholdWarningDO Data
		{
			get
			{
				return dataObject as ActivationFontThresholdWarningDO;
			}
		}

	} // end ::class -- ActivationFontThresholdWarningEventArgs

} // end ::namespace -- Suitcase
