/*
 * Native wide string type; AssignWString forwards assignment to the native NativeWStringAssign
 * routine.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct NativeWString
{
	[SpecialName]
	public unsafe static void AssignWString(NativeWString* self, NativeWString* _Right)
	{
		Module1.NativeWStringAssign(self, _Right);
	}
}
