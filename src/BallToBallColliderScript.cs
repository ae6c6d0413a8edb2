/*
 * Plays a clack when a ball named ball hits this object. The volume follows that ball's speed
 * divided by 100 and is capped at the saved sound setting.
 */
using UnityEngine;

public class BallToBallColliderScript : MonoBehaviour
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
        if (ball.gameObject.name.Equals("ball"))
        {
            currentAudioSource.volume = (sound < ball.rigidbody.velocity.magnitude / 100f) ? sound : ball.rigidbody.velocity.magnitude / 100f;
            currentAudioSource.Play();
        }
    }
}
