/*
 * Checks that pTimer reports zero before Start and afterwards tracks a stopwatch within ten
 * percent over a 300 ms sleep.
 */
using System.Diagnostics;
using System.Threading;
using Xunit;

public class TimerTests
{
	[Fact]
	public void ElapsedIsZeroUntilStartedThenFollowsTheClock()
	{
		var timer = new Timer.pTimer();
		Assert.Equal(0.0, timer.Elapsed());

		var stopwatch = Stopwatch.StartNew();
		timer.Start();
		Thread.Sleep(300);
		double elapsed = timer.Elapsed();
		stopwatch.Stop();
		Assert.InRange(elapsed / stopwatch.Elapsed.TotalSeconds, 0.9, 1.1);
	}
}
