/*
 * Types scripts work with: the ntrack root with its loading, editing, factory and environment
 * parts, plus interfaces for songs, channels, time values, surround types and I/O channels.
 * Positions are built through InTrackFactory and passed to ISong.AddAudioTrack or
 * InTrackEditing.Paste.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// The program's .NET scripting API: scripts reach the program through ntrack.instance.
namespace nTrackDotNet
{
	public abstract class ntrack
	{
		/// <summary>
		/// Static, so every script reaches the same object.
		/// </summary>
		public static ntrack instance;

		public InTrackLoading loading;
		public InTrackEditing editing;
		public InTrackFactory factory;
		public InTrackEnvironment Environment;
	}

	public static class MStripeID
	{
		public enum StripeMode
		{
			kStripeModeAudio
		}
	}

	public interface ITimeUnit
	{
		long Time { get; set; }
	}

	public interface ITimeUnitSpan
	{
		bool IsEmpty();
	}

	public interface IWaveFile
	{
		string FileName { get; set; }
	}

	public interface ISong
	{
		ArrayList GetChannels(MStripeID.StripeMode mode);
		IChannel GetTrack(int track);
		void AddAudioTrack(string waveFile);
		/// <summary>
		/// The overload without a position leaves the placement to the implementation.
		/// </summary>
		void AddAudioTrack(string waveFile, ITimeUnit position);
		void AddChannel(IChannel ch);
	}

	public interface IChannel { }

	public interface ITrackItem { }

	public interface ISurroundType
	{
		string Name { get; }
		List<ISurroundSpeaker> Speakers { get; }
		int LFESpeaker { get; }
	}

	public interface ISurroundSpeaker
	{
		string Name { get; }
		bool IsLFE { get; }
	}

	public interface ISongLock : IDisposable { }

	public interface InTrackFactory
	{
		IWaveFile GetWaveFile(string fileName);
		ITimeUnit TimeUnit();
		ITimeUnitSpan TimeUnitSpan();
		/// <summary>
		/// Builds a span between two times; the example host passes start first, then end.
		/// </summary>
		ITimeUnitSpan TimeUnitSpan(ITimeUnit a, ITimeUnit b);
	}

	public interface InTrackLoading
	{
		void LoadSong(string song);
		void LoadSong(string song, bool flag);
	}

	public interface InTrackEditing
	{
		void Paste();
		void Paste(ITimeUnitSpan span);
	}

	public interface InTrackEnvironment { }

	public interface IOChannel
	{
		List<IOSubChannel> SubChannels { get; }
		string Name { get; }
		int SubChannelsCount { get; }
	}

	public interface IOSubChannel
	{
		string Name { get; }
	}

	public interface IOChannelsConfiguration { }

	public interface ITimePos
	{
		void SetFromString(string s);
		ArrayList GetTimeModes();
		/// <summary>
		/// Selects how SetFromString interprets its text.
		/// </summary>
		ITimeMode timeMode { get; set; }
	}

	public interface ITimeMode
	{
		string name { get; }
		string text { get; }
		int customFps { get; set; }
		/// <summary>
		/// Takes the ITimePos, so the mode writes the parsed value into that position.
		/// </summary>
		void SetFromString(ITimePos pos, string str);
	}
}
