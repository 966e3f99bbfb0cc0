// Stand-in for Unity's AudioSource and ParticleSystem as devices: Play starts a run that counts as
// playing for one second of frames (for ever when loop is set), Stop ends it. Nothing is heard or
// drawn.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float pitchValue = 1;
		float volumeValue = 1;
		bool loopValue;
		[NonSerialized]
		internal DeviceRun run;

		public float pitch
		{
			get { return pitchValue; }
			set { pitchValue = value; }
		}

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = value; }
		}

		public bool loop
		{
			get { return loopValue; }
			set { loopValue = value; }
		}

		public bool isPlaying
		{
			get { return enabled && gameObject.activeInHierarchy && run.Running(loopValue); }
		}

		public void Play()
		{
			run.Start(0);
		}

		public void PlayDelayed(float delay)
		{
			run.Start(delay);
		}

		public void Stop()
		{
			run.playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		bool loopValue;
		[NonSerialized]
		internal DeviceRun run;

		public bool loop
		{
			get { return loopValue; }
			set { loopValue = value; }
		}

		public bool isPlaying
		{
			get { return run.Running(loopValue); }
		}

		public bool isStopped
		{
			get { return !run.Running(loopValue); }
		}

		public void Play()
		{
			run.Start(0);
		}

		public void Stop()
		{
			run.playing = false;
		}
	}

	// A run that lasts from Play to one second (unscaled) after its delay.
	internal struct DeviceRun
	{
		internal bool playing;
		internal float end;

		internal void Start(float delay)
		{
			playing = true;
			end = Time.realtimeSinceStartup + delay + 1;
		}

		internal bool Running(bool loop)
		{
			return playing && (loop || Time.realtimeSinceStartup < end);
		}
	}
}
