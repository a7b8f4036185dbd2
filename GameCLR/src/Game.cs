using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The native game, in native/GameCLR.cpp.
namespace Game
{
	// Allocated here with Module1.@new; the size holds what native/GameCLR.cpp keeps in it.
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct GameBase
	{
	}

	namespace Types
	{
		/// <summary>
		/// This type is opaque: only pointers to it cross here, and Module1 reads its fields at
		/// fixed byte offsets.
		/// </summary>
		[NativeCppClass]
		internal struct Event
		{
		}
	}

	namespace Modules.EventLib
	{
		[NativeCppClass]
		internal struct EventLib
		{
		}
	}

	namespace Modules.CommandLib
	{
		[NativeCppClass]
		internal struct CommandLib
		{
		}
	}
}
