/*
 * Gives the back of the machine an impact sound on any collision. It plays at relative speed over
 * 100, never above the saved setting, so a hit at speed 50 plays at 0.5 if the setting allows.
 */
using UnityEngine;

public class MachineBehindColliderScript : MonoBehaviour
{

    AudioSource currentAudioSource;
    float sound;

    void Start()
    {
        currentAudioSource = GetComponent<AudioSource>();
        sound = PlayerPrefs.GetFloat("sound");
        currentAudioSource.volume = sound;
    }

    void OnCollisionEnter(Collision ball)
    {
        currentAudioSource.volume = (sound < ball.relativeVelocity.magnitude / 100f) ? sound : ball.relativeVelocity.magnitude / 100f;
        currentAudioSource.Play();
    }
}
