// Stand-in for the Unity engine's audio, materials and UI text: a speaker that prints the clip it
// plays, and named blank assets.
using System;

namespace UnityEngine
{
	public class AudioClip
	{
		public string name;
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component
	{
		private float end;

		public bool isPlaying
		{
			get { return Host.time < end; }
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("play " + clip.name);
			end = Host.time + clip.length;
		}

		public void Stop()
		{
			end = 0f;
		}
	}

	public class Material
	{
		public string name;

		public Material(string name)
		{
			this.name = name;
		}
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
