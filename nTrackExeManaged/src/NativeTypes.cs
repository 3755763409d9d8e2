using System.Runtime.InteropServices;

// Native types of the program's core that the managed side only passes by pointer. Sizes and
// fields are given where the managed code reads them; the others stay opaque.

namespace std
{
	internal struct Container { }
	internal struct CloserPtr { }
	internal struct Block16Iterator { }
	internal struct StringIterator { }
	internal struct be { }
	internal struct bf { }
	internal struct bg { }
	internal struct Tree { }
	internal struct bi { }
	internal struct List { }
	internal struct TempoList { }

	/// <summary>
	/// Iterator into the tempo list: the index of a tempo change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct TempoIterator
	{
		public int index;
	}

	internal struct TempoConstIterator { }
	internal struct ce { }

	internal struct ck
	{
		internal struct iterator { }
		internal struct const_iterator { }
	}

	internal struct ConfigList { }
	internal struct ConfigListIterator { }
	internal struct SpeakerSetPtr { }
	internal struct co { }
	internal struct ConfigIterator { }
	internal struct cq { }
	internal struct exception { }
}

namespace boost
{
	internal struct shared_ptr { }

	namespace detail
	{
		internal struct shared_count { }
	}
}

namespace syleNex
{
	internal struct CDImporter { }
	internal struct InTrackChannel { }

	namespace ObserverEvents
	{
		internal struct MixerObserverEvent { }
		internal struct ControlUpdater { }
		internal enum MixerObserverEventType { }
		internal enum MixerObserverClass { }
	}

	namespace Sync
	{
		internal struct ReadWriteLockWordTearing
		{
			internal struct TimeoutExpiredException { }
		}
	}

	namespace UI
	{
		/// <summary>
		/// GCHandle slot of the WPF window, then the parent window.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct WpfWindowHandle
		{
			public int handle;
			public int hParent;
		}

		internal struct EmptyProjectPrompt { }
		internal struct EmptyProjectConnector { }
	}
}

namespace nTrack
{
	internal struct InTrackSong { }

	/// <summary>
	/// The native program's context, handed to nTrackManagedContext.
	/// </summary>
	public struct nTrackNativeContext { }

	internal struct SurroundConfigurationUIContext { }
}

internal struct cf { }
internal struct SpeakerSet { }
internal struct SpeakerItem { }

/// <summary>
/// GCHandle slot of the empty-project prompt's window.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PromptWindowHandle
{
	public int handle;
}

/// <summary>
/// GCHandle slot of the empty-project prompt's DelegateTarget.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DelegateTargetHandle
{
	public int handle;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeBlock12 { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct NativeBlock16 { }

/// <summary>
/// The native std::string.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeBlock28 { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct EmptyProjectCloser { }

/// <summary>
/// The empty-project prompt: its window at +4 (as OnEmptyProjectClosed reads it), its
/// DelegateTarget and the handle that ends its modal loop.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct EmptyProjectPromptImpl
{
	[FieldOffset(4)] public syleNex.UI.WpfWindowHandle window;
	[FieldOffset(12)] public DelegateTargetHandle delegateTarget;
	[FieldOffset(16)] public ModalLoopKillerHandle controlModalLoopKillerHandle;
}

internal struct Subject { }
internal struct Observer { }
internal struct ObserverNotifyEvent { }

internal enum StripeMode
{
	kStripeModeAudio
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StripeID
{
	public StripeMode mode;
	public int order;
}

[StructLayout(LayoutKind.Sequential)]
internal struct TimeUnit
{
	public long inSample;
}

[StructLayout(LayoutKind.Sequential)]
internal struct TimeUnitSpan
{
	public TimeUnit start;
	public TimeUnit end;
	public TimeUnit length;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct MBT
{
	public int measure;
	public int beat;
	public int tick;
}

internal struct tempo_inf { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _measure_status { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct TempoChange { }

/// <summary>
/// A position shown as text: its format at 0, frames per second at 4, the text (std::string) at +12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CSamplesTime
{
	internal enum csamples_out_type
	{
		samples,
		mbt,
		frames
	}
}

internal struct SurroundType { }
internal struct SurroundSpeaker { }
internal struct SurroundSpeakerPositional { }
internal struct SurroundSpeakerLFE { }
internal struct SurroundPosition { }
internal struct SurroundConfiguration { }
internal struct SurroundTypeInit { }
internal struct SpeakerConfiguration { }
internal struct tagRECT { }
internal struct HWND__ { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
