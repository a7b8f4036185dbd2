/*
 * Declares how the native EventLib calls managed handlers with each event, and the import that
 * registers such a handler with it.
 */
using System.Runtime.InteropServices;
using System.Security;

// How the game's EventLib reaches Module1's event handlers.
internal unsafe partial class Module1 {
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate void GameEventHandler(Game.Types.Event* evt);

	/// <summary>
	/// The handler is passed to native code as a cdecl function pointer, so it must stay referenced
	/// while the game holds it.
	/// </summary>
	[DllImport("GameCLR", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void RegisterEventHandler(Game.Modules.EventLib.EventLib* self, GameEventHandler handler);
}
