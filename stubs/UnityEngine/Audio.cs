// Stands in for part of the Unity engine: audio (AudioSource, AudioClip, AudioLowPassFilter).
// Nothing is heard: starting a sound prints one line naming the clip; a clip plays for its length in unscaled time.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1;
		[NonSerialized] bool playing;
		[NonSerialized] double start, pausedAt;
		public float time
		{
			get => (float)(playing ? Engine.realtime - start : pausedAt);
			set { start = Engine.realtime - value; pausedAt = value; }
		}
		public bool isPlaying => playing && clip != null && (loop || Engine.realtime - start < clip.length);
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			start = Engine.realtime;
			if (!mute && volume > 0) EngineHost.Print($"play {clip.name} vol {volume.ToString("0.###", CultureInfo.InvariantCulture)}");
		}
		public void Stop() { playing = false; pausedAt = 0; }
		public void Pause()
		{
			if (!playing) return;
			pausedAt = time;
			playing = false;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000;
		public float lowpassResonaceQ { get; set; } = 1;
	}
}
