/*
 * Plays this object's sound on every collision, louder for harder hits. The volume is relative
 * speed divided by 100, capped at the saved sound setting.
 */
using UnityEngine;

public class BasketColliderScript : MonoBehaviour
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
