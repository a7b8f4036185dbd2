using VoidManagedFrontend;
using Xunit;

public unsafe class GameLoopTests
{
	[Fact]
	public void TheWindowsFramesAdvanceTheGameUntilItIsClosedAndDisposed()
	{
		var form = new VoidForm();
		form.Show();
		foreach (uint frame in new uint[] { 16, 17, 0, 33 }) {
			form.Update(frame);
		}
		// the game's clock, last in it
		Assert.Equal(66L, *(long*)((byte*)form.Engine._game + 40));

		form.Close();
		Assert.False(form.Visible);
		form.Dispose();
		Assert.True(form.Engine._game == null);
	}
}
