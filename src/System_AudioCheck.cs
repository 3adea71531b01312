/*
 * Plays the game's sounds as one-shots through this object's AudioSource, each at the shared
 * volume.
 */
using UnityEngine;

public class System_AudioCheck : MonoBehaviour
{
    //Objects
    public AudioClip spawnSound;
    public AudioClip deathSound;
    public AudioClip missedSound;

    //END_GAME SOUNDS
    public AudioClip victorySound;

    //Variables
    public float volume;

    /// <summary>
    /// Fetched in Start, so a Play call made before Start runs finds it unset.
    /// </summary>
    private AudioSource audio;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    public void PlaySpawnSound()
    {
        Debug.Log("Play Spawn Sound");
        // PlayOneShot layers over any sound already playing instead of cutting it off.
        audio.PlayOneShot(spawnSound, volume);
    }

    public void PlayDeathSound()
    {
        Debug.Log("Play Death Sound");
        audio.PlayOneShot(deathSound, volume);
    }

    public void PlayMissedSound()
    {
        Debug.Log("Play Missed Sound");
        audio.PlayOneShot(missedSound, volume);
    }

    public void PlayVictorySound()
    {
        Debug.Log("Play Victory Sound");
        audio.PlayOneShot(victorySound, volume);
    }
}
