/*
 * Native narrow string type; AssignString forwards assignment to the native NativeStringAssign
 * routine.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct NativeString
{
	[SpecialName]
	public unsafe static void AssignString(NativeString* self, NativeString* _Right)
	{
		Module1.NativeStringAssign(self, _Right);
	}
}
