using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The plug-in's native effect base; the managed editor only holds it by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct AudioEffectX { }

/// <summary>
/// The surround panner effect, an AudioEffectX.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct SurroundPanner { }

/// <summary>
/// The native half's wrapper: itself holds a GCHandle to its ManagedSurroundEditor.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass, UnsafeValueType]
internal struct SurroundManagedWrapper
{
	public int itself;
}

[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct HWND__ { }

[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct SurroundType { }

[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct SurroundSpeaker { }

[StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass, UnsafeValueType]
internal struct ThumbnailEditor
{
	/// <summary>
	/// Commands the editor sends to its effect.
	/// </summary>
	public enum ThumnailCallbackCode
	{
		PROPERTIES,
		SURROUND_CONFIGURATION
	}
}
