using System.Collections.Generic;

namespace syleNexDotNet
{
	public interface ISurroundSpeaker
	{
		string Name { get; }
		bool IsLFE { get; }
	}

	public interface ISurroundType
	{
		string Name { get; }
		List<ISurroundSpeaker> Speakers { get; }
		int LFESpeaker { get; }
	}

	/// <summary>
	/// What the editor's control asks of the panner.
	/// </summary>
	public interface ISurroundParameters
	{
		ISurroundType CurrentSurroundType { get; }
		void OpenProperties();
		void SurroundConfiguration();
		void SetResponseSpeed(double v);
	}
}
