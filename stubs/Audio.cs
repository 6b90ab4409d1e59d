// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// sound clips and sources. Nothing is heard; a source counts as playing for as long as its clip
// lasts in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip()
		{
		}

		int samples;
		int frequency;

		// In seconds: samples over frequency.
		public float length
		{
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
		}

		// A silent clip; the data is never read.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.frequency = frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		float playEnd = -1f;
		float oneShotEnd = -1f;

		public AudioClip clip { get; set; }

		// True while the clip started by Play, or any PlayOneShot clip, still has time to run.
		public bool isPlaying
		{
			get { return Time.time < playEnd || Time.time < oneShotEnd; }
		}

		// Restarts the clip; a disabled source or one on an inactive object stays silent.
		public void Play()
		{
			if (!live || clip == null)
			{
				return;
			}
			playEnd = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!live || clip == null)
			{
				return;
			}
			float end = Time.time + clip.length;
			if (end > oneShotEnd)
			{
				oneShotEnd = end;
			}
		}

		public void Stop()
		{
			playEnd = -1f;
			oneShotEnd = -1f;
		}

		internal override void OnLiveChanged(bool nowLive)
		{
			if (!nowLive)
			{
				Stop();
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			clip = ((AudioSource)source).clip;
		}
	}
}
