/*
 * Adds a restart to WinForms timers: turning Enabled off and then on starts the countdown again
 * from its full interval, optionally with a new interval.
 */
using System.Windows.Forms;

namespace Suitcase.Utils
{
    //Needed because WinForms timers don't do Reset.
    public static class TimerExtensions
    {
        public static void Reset(this Timer timer, int interval)
        {
            timer.Enabled = false;
            timer.Interval = interval;
            timer.Enabled = true;
        }

        public static void Reset(this Timer timer)
        {
            timer.Enabled = false;
            timer.Enabled = true;
        }
    }
}
