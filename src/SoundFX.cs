/*
 * Plays a random shot clip on the first AudioSource and a hit clip on the second.
 */
using UnityEngine;

public class SoundFX : MonoBehaviour
{
    public AudioClip[] shoot;
    public AudioClip[] fxs;
    AudioSource[] audios;

    void Start()
    {
        audios = GetComponents<AudioSource>();
    }

    public void FXShoot() {
        
        // The index runs from 0 to 6, so shoot needs seven clips.
        audios[0].clip = shoot[Random.Range(0, 7)];
        audios[0].Play();
    }

    public void FXEnemyStrike() {
        audios[1].clip = fxs[0];
        audios[1].Play();
    }
}
