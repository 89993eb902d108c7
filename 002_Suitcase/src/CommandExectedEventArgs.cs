using Quavavan.CoreServices;

namespace Suitcase
{
	public class CommandExectedEventArgs : DispatcherEventArgs
	{
		public CommandExectedEventArgs(Commands command)
		{
			Command = command;
		}

		public Commands Command { get; private set; }

	} // end ::class -- CommandExectedEventArgs

} // end ::namespace -- Suitcase
