// Stand-in for the ClockStone Audio Toolkit's AudioController: prints the sounds and music it is asked to
// play or stop instead of playing them.
using System;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static void Play(string audio_id)
	{
		Console.WriteLine("[Audio] play {0}", audio_id);
	}

	public static void PlayMusic(string audio_id)
	{
		Console.WriteLine("[Audio] music {0}", audio_id);
	}

	public static void StopMusic()
	{
		Console.WriteLine("[Audio] music stopped");
	}
}
