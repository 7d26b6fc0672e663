/*
 * Runs a repeating Device.StartTimer callback that can be stopped. Each Start captures the current
 * cancellation source. Stop cancels that source and swaps in a new one, so earlier timers end at
 * their next tick while later Starts run again.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace AlraFen.Services
{
	public class StoppableTimerService
	{
		readonly TimeSpan timespan;
		readonly Action callback;

		CancellationTokenSource cancellation;

		public StoppableTimerService(TimeSpan timespan, Action callback)
		{
			this.timespan = timespan;
			this.callback = callback;
			this.cancellation = new CancellationTokenSource();
		}

		public void Start()
		{
			CancellationTokenSource cts = this.cancellation; // safe copy

			Device.StartTimer(this.timespan,
							  () => {
								  if (cts.IsCancellationRequested)
									  return false;

								  callback.Invoke();
								  return true;
							  });
		}

		public void Stop()
		{
			// The swap and the cancel together mean a Start after Stop gets an uncancelled source.
			Interlocked.Exchange(ref this.cancellation, new CancellationTokenSource()).Cancel();
		}

		public void Dispose()
		{
		}
	}
}
