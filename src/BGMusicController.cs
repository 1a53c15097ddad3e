/*
 * Plays looped background music tagged "music" once at start and stops everything under that tag
 * when the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGMusicController : MonoBehaviour
{
	[SerializeField]
	private List<string> _bgMusic = new List<string>();

	private string _cachedMusic = string.Empty;

	private bool isPicnicSong = true;

	void Start()
	{
		PlayCommonBgMusic();	
	}

	void PlayCommonBgMusic()
	{
		if (_bgMusic.Count > 1) {
			// Leaves the previously played track out of the pick. On first play the cache is
			// empty, so every track can be chosen.
			var music = _bgMusic.FindAll(a => a != _cachedMusic).GetRandomItem();
			SoundManager.PlaySound(music, "music", null, true);
			_cachedMusic = music;
		}
		else {
			SoundManager.PlaySound(_bgMusic[0], "music", null, true);
		}
	}

	void OnDisable()
	{
		SoundManager.StopSound(SoundKeyType.tag, "music");
	}
}
