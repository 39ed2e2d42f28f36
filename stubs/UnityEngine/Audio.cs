// Stand-in for the Unity engine: sound is not played, only its state is kept.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;
		// The last clip PlayOneShot was given.
		public AudioClip lastOneShot;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
