/*
 * Empty Win32 and D3DX types, known to managed code only by name and, for one, size.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 2)]
internal struct D3DXFLOAT16
{
}

[NativeCppClass]
internal struct HINSTANCE__
{
}

[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}
