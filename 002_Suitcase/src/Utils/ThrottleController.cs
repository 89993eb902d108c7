/*
 * Limits how often Callback runs during bursts of Execute calls, using a WinForms timer as a
 * trailing debounce plus a count-based forced call.
 */
using System;
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase.Utils
{
	public class ThrottleController
	{
		public event OperationCallback Callback =  delegate {};

		private Timer timer = new Timer();
		private int throttleCount;
		private int maxThrottledOps;

		public ThrottleController(int ticksMS, int maxThrottledOps)
		{
			timer.Interval = ticksMS;
			timer.Tick += Timer_Tick;
			this.maxThrottledOps = maxThrottledOps;
			timer.Stop();
		}

		public void Execute()
		{
			// && binds before ||. A call goes through when the count is 0, or when maxThrottledOps
			// is positive and count+1 has reached it. With a maximum of 5, the first call fires,
			// calls 2–4 restart the timer, and the fifth fires at once.
			bool makeTheCall = (throttleCount == 0) || (maxThrottledOps > 0) && !(maxThrottledOps > throttleCount +1);
			throttleCount ++;

			if (makeTheCall) {
				FireCallbackEvent();
			} else {
				timer.Reset();
			}
		}

		private void FireCallbackEvent()
		{
			Callback();
			// After a single immediate call the count stays at 1, so the next Execute is deferred
			// to the timer.
			if (throttleCount > 1) {
				timer.Stop();
				throttleCount = 0;
			}
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			FireCallbackEvent();
		}
	}
}
