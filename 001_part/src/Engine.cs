using System;
using System.Collections.Generic;

namespace GameCLR.Engine
{
	public delegate void DebugCallback(string message);

	// Wraps one native Game.GameBase: creates and starts it, updates it each frame, destroys it.
	public unsafe class ENGINE : IDisposable
	{
		internal static List<DebugCallback> _debugCallbacks = new List<DebugCallback>();

		internal Game.GameBase* _game;

		public ENGINE(IntPtr instance)
		{
			_game = Module1.ConstructGame((Game.GameBase*)Module1.@new((uint)sizeof(Game.GameBase)));
			Module1.InitGame(_game, (HINSTANCE__*)instance);
		}

		public void Update(uint deltaTime)
		{
			Module1.UpdateGame(_game, deltaTime);
		}

		public void Dispose()
		{
			if (_game != null) {
				Module1.DestroyGame(_game, 1);
				_game = null;
			}
		}
	}
}
