using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by name. Looping sounds are kept until stopped by tag or name; one-shot sounds
/// end on their own and are not kept.
/// </summary>
public static class SoundManager
{
	private class PlayingSound
	{
		public string Name;
		public string Tag;
	}

	private static readonly List<PlayingSound> _loopingSounds = new List<PlayingSound>();

	public static void PlaySound(string name, string tag = "", Transform target = null, bool loop = false)
	{
		Debug.Log("sound " + name);
		if (loop)
			_loopingSounds.Add(new PlayingSound { Name = name, Tag = tag });
	}

	public static void StopSound(SoundKeyType type, string key)
	{
		Debug.Log("stop sound " + key);
		_loopingSounds.RemoveAll(sound => (type == SoundKeyType.tag ? sound.Tag : sound.Name) == key);
	}
}
