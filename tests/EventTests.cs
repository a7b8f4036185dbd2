/*
 * Checks the debug messages and trace output that game events produce, both when an engine starts
 * and is disposed and when commands are typed into VoidForm's command box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameCLR.Engine;
using VoidManagedFrontend;
using Xunit;

public class EventTests
{
	/// <summary>
	/// Runs action with a listener writing into a string, removes the listener even if action
	/// throws, and returns everything that was traced.
	/// </summary>
	static string CaptureEventLog(Action action)
	{
		var log = new StringWriter();
		var listener = new TextWriterTraceListener(log);
		Trace.Listeners.Add(listener);
		try {
			action();
		} finally {
			Trace.Listeners.Remove(listener);
		}
		return log.ToString();
	}

	[Fact]
	public void CreatingAndDestroyingTheEngineDeliversGameStartedThenGameEnded()
	{
		var messages = new List<string>();
		ENGINE.AddDebugCallback(messages.Add);

		// The test expects one trace line per event name.
		string log = CaptureEventLog(() => new ENGINE(IntPtr.Zero).Dispose());

		Assert.Equal(new[] { "Game Started", "Game Ended" }, messages);
		Assert.Equal("Game Started\nGame Ended\n", log);
	}

	[Fact]
	public void TheTestCommandFiresTheTestEventAndAnUnknownWordIsReported()
	{
		using (var form = new VoidForm()) {
			string log = CaptureEventLog(() => {
				// The empty line adds no message, and every line must leave the box cleared.
				foreach (string line in new[] { "test", "jump high", "" }) {
					form.CommandBox.Text = line;
					form.CommandBox_KeyDown(form.CommandBox, new KeyEventArgs(Keys.Enter));
					Assert.Equal("", form.CommandBox.Text);
				}
			});

			Assert.Equal(new object[] { "Game Started", "Test Event", "Unknown command: jump" }, form.Messages.Items.Cast<object>());
			Assert.Equal("Test Event Triggered\nUnknown Event Triggered\n", log);
		}
	}
}
