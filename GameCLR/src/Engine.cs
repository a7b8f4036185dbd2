using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GameCLR.Engine
{
	/// <summary>
	/// Receives the text of each debug event fired by any ENGINE's game.
	/// </summary>
	public delegate void DebugCallback(string message);

	// Wraps one native Game.GameBase: creates and starts it, updates it each frame, runs commands in it, destroys it.
	public unsafe class ENGINE : IDisposable
	{
		/// <summary>
		/// Shared by every ENGINE and every form. Nothing here removes a callback, so each one
		/// added stays for the process and hears every game.
		/// </summary>
		internal static List<DebugCallback> _debugCallbacks = new List<DebugCallback>();

		// Module1's handlers of the games' events, kept alive for the native pointers that the games hold.
		private static readonly Module1.GameEventHandler DispatchDebugEvent = Module1.DispatchDebugEvent;
		/// <summary>
		/// Both handlers are held in static fields so that the delegates outlive the native
		/// pointers registered from them.
		/// </summary>
		private static readonly Module1.GameEventHandler LogEventType = Module1.LogEventType;

		internal Game.GameBase* _game;

		public ENGINE(IntPtr instance)
		{
			// Allocates the native object's size with the native new and constructs it in place.
			// Dispose pairs this with DestroyGame's flag 1, which deletes it.
			_game = Module1.ConstructGame((Game.GameBase*)Module1.@new((uint)sizeof(Game.GameBase)));
			// the game's EventLib comes first in it
			Module1.RegisterEventHandler((Game.Modules.EventLib.EventLib*)_game, DispatchDebugEvent);
			Module1.RegisterEventHandler((Game.Modules.EventLib.EventLib*)_game, LogEventType);
			// The handlers are registered before InitGame, so the events fired while the game
			// starts already reach them.
			Module1.InitGame(_game, (HINSTANCE__*)instance);
		}

		/// <summary>
		/// deltaTime is in milliseconds and is widened to UpdateGame's long.
		/// </summary>
		public void Update(uint deltaTime)
		{
			Module1.UpdateGame(_game, deltaTime);
		}

		public static void AddDebugCallback(DebugCallback callback)
		{
			_debugCallbacks.Add(callback);
		}

		public void RunCommand(string commandLine)
		{
			// The native command takes an ANSI, null-terminated copy. The finally frees the copy
			// even if the command throws.
			IntPtr line = Marshal.StringToHGlobalAnsi(commandLine);
			try {
				// the game's CommandLib comes after its EventLib
				Module1.RunCommand((Game.Modules.CommandLib.CommandLib*)((nint)_game + 24), (sbyte*)line);
			} finally {
				Marshal.FreeHGlobal(line);
			}
		}

		public void Dispose()
		{
			// A second Dispose does nothing, because _game is cleared once the game is destroyed.
			if (_game != null) {
				Module1.DestroyGame(_game, 1);
				_game = null;
			}
		}
	}
}
