// Stand-in for the Unity engine's audio: a clip is a name, and playing one prints it. Not Unity.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Sound: " + clip.name); }
	}
}
