/*
 * Empty markers for C++ standard exception types, with no managed layout.
 */
using System.Runtime.CompilerServices;

namespace std
{
	[NativeCppClass]
	internal struct exception
	{
	}

	[NativeCppClass]
	internal struct logic_error
	{
	}

	[NativeCppClass]
	internal struct runtime_error
	{
	}
}
