/*
 * Plays the serialized background sound under the "env" tag on Start, and stops every sound
 * carrying that tag when the object is disabled.
 */
using UnityEngine;


public class EnvSoundController : MonoBehaviour
{
    [SerializeField]
    private string bgSound;

    private bool isPicnicSong = true;

    private void Start()
    {
        PlayCommonEnv();

    }

    private void PlayCommonEnv()
    {
        SoundManager.PlaySound(bgSound, "env");
    }

    private void OnDisable()
    {
        SoundManager.StopSound(SoundKeyType.tag, "env");
    }
}
