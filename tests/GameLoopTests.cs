/*
 * Drives VoidForm's engine through frame updates and through the program's own entry point,
 * reading the game's clock straight from the native object to check that the frames' milliseconds
 * add up.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VoidManagedFrontend;
using Xunit;

public unsafe class GameLoopTests
{
	// the game's clock, last in it
	static long GameClock(VoidForm form) => *(long*)((byte*)form.Engine._game + 40);

	[Fact]
	public void TheWindowsFramesAdvanceTheGameUntilItIsClosedAndDisposed()
	{
		var form = new VoidForm();
		form.Show();
		// 16 + 17 + 0 + 33 = 66, so a zero-length frame must leave the clock unchanged.
		foreach (uint frame in new uint[] { 16, 17, 0, 33 }) {
			form.Update(frame);
		}
		Assert.Equal(66L, GameClock(form));

		form.Close();
		Assert.False(form.Visible);
		form.Dispose();
		Assert.True(form.Engine._game == null);
	}

	[Fact]
	public void TheProgramsLoopHandsTheGameAllTheTimeThatPasses()
	{
		// the game's clock against the real one, from one tick of the window's timer to the next
		long gameTimeAtStart = 0, gameTime = 0;
		var stopwatch = new Stopwatch();
		var ticker = new System.Windows.Forms.Timer { Interval = 250 };
		// The first tick records the clock and starts the stopwatch; the second stops both, takes
		// the clock's gain and closes the form.
		ticker.Tick += (sender, e) => {
			var form = Application.OpenForms.OfType<VoidForm>().Single();
			long clock = GameClock(form);
			if (!stopwatch.IsRunning) {
				gameTimeAtStart = clock;
				stopwatch.Start();
				return;
			}
			stopwatch.Stop();
			ticker.Stop();
			gameTime = clock - gameTimeAtStart;
			form.Close();
		};
		ticker.Start();

		typeof(VoidForm).Assembly.EntryPoint.Invoke(null, null);

		// Allows 10 ms either way between game time and real time.
		Assert.InRange(gameTime, stopwatch.ElapsedMilliseconds - 10, stopwatch.ElapsedMilliseconds + 10);
	}
}
