/*
 * Opaque fixed-size native string buffer, passed by pointer to Module1; copying and destruction
 * forward to Module1's native string routines.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 28), MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass, UnsafeValueType]
	internal struct NativeBuffer
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeBuffer* target, NativeBuffer* source)
		{
			Module1.AssignString(target, source);
		}

		[SpecialName]
		public unsafe static void Destroy(NativeBuffer* target)
		{
			Module1.DestroyString(target);
		}
	}
}
