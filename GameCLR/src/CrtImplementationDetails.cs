using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace CrtImplementationDetails
{
	// Holds the message of the module's load step that runs, in a StringHandle.
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{
	}

	// A handle to a managed object, kept where native code can hold it.
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ObjectHandle
	{
	}

	/// <summary>
	/// Tracks how far a one-time start-up step got.
	/// </summary>
	internal static class Progress
	{
		/// <summary>
		/// Uninitialized is zero, so a static field of this type starts there, and RunExitCallbacks
		/// resets native start-up to it.
		/// </summary>
		internal enum State
		{
			Uninitialized,
			Started,
			Completed
		}
	}

	// Stands for this module in GetThisModuleHandle.
	internal class ThisModule
	{
	}
}

// A handle to a managed string, kept where native code can hold it.
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringHandle
{
}
