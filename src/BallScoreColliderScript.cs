/*
 * Shared by several colliders around the machine, this script picks its behaviour from the name of
 * the object it sits on. A ball entering the drop trigger plays a speed-scaled sound. Unless
 * ShootedInTimer is set, it also scores, marks the ball Scored and advances the combo. When a
 * thrown ball later reaches an end zone, the combo is reset if the ball never scored. Its Scored
 * and Thrown flags are then cleared for the next throw.
 */
using UnityEngine;

public class BallScoreColliderScript : MonoBehaviour
{
    main game;
    AudioSource currentAudioSource;
    float sound;

    void Start()
    {
        // The main component must be on the main camera; every score and combo change below goes
        // through it.
        game = Camera.main.GetComponent<main>();
        currentAudioSource = GetComponent<AudioSource>();
        // The saved sound setting is kept as the volume ceiling for each impact sound.
        sound = PlayerPrefs.GetFloat("sound");
        currentAudioSource.volume = sound;
    }

    void OnTriggerEnter(Collider ball)
    {
        // Branches are chosen by this object's own name, not the ball's, so renaming the collider
        // in the scene changes its role.
        if (name.Equals("ballpickdenied_collider"))
        {
            ball.gameObject.GetComponent<Ball>().CanPickUp = false;
        }
        else if (name.Equals("drop") && !ball.isTrigger)
        {
            // Renaming the ball makes ball-to-ball collision sounds, which check for the name
            // ball, fire for it too.
            ball.name = "ball";
            // Volume is the smaller of the saved setting and speed/100: with sound 0.8, a ball at
            // speed 30 plays at 0.3, one at 120 caps at 0.8.
            currentAudioSource.volume = (sound < ball.rigidbody.velocity.magnitude / 100f) ? sound : ball.rigidbody.velocity.magnitude / 100f;
            currentAudioSource.Play();
            // Balls flagged ShootedInTimer still make the sound but add no score or combo.
            if (!ball.gameObject.GetComponent<Ball>().ShootedInTimer)
            {
                game.Scores();
                ball.gameObject.GetComponent<Ball>().Scored = true;
                game.UpdateCombo();

                // HitToBank is cleared after it unlocks the achievement at index 27, so one bank
                // hit counts once.
                if (ball.gameObject.GetComponent<Ball>().HitToBank)
                {
                    print("scored with bankshot");
                    ball.gameObject.GetComponent<Ball>().HitToBank = false;
                    AchievementsManager achievements = GameObject.Find("AchievementsManager").GetComponent<AchievementsManager>();
                    achievements.CompletAchievementAtIndex(27);
                  }
            }
        }
        else if (name.Equals("nullCollider"))
        {
            // Only a thrown ball ends a throw here; an unscored throw breaks the combo.
            if (ball.gameObject.GetComponent<Ball>().Thrown)
            {
                if (!ball.gameObject.GetComponent<Ball>().Scored)
                    game.combo = 0;

                // Clearing both flags makes later triggers and collisions ignore this ball until
                // it is thrown again.
                ball.gameObject.GetComponent<Ball>().Scored = false;
                ball.gameObject.GetComponent<Ball>().Thrown = false;
            }
        }

        else if (name.Equals("nullz"))
        {
            // Same handling as nullCollider.
            if (ball.gameObject.GetComponent<Ball>().Thrown)
            {
                if (!ball.gameObject.GetComponent<Ball>().Scored)
                    game.combo = 0;

                ball.gameObject.GetComponent<Ball>().Scored = false;
                ball.gameObject.GetComponent<Ball>().Thrown = false;
            }
        }
    }

    void OnCollisionEnter(Collision ball)//when ball is not hitting collider but the backstop itself
    {
        if(name.Equals("TaroMain"))
        {
            // Unlike the trigger end zones, a scored ball hitting this object also advances the
            // combo.
            if (ball.gameObject.GetComponent<Ball>().Thrown)
            {
                if (!ball.gameObject.GetComponent<Ball>().Scored)
                    game.combo = 0;

                else if (ball.gameObject.GetComponent<Ball>().Scored)
                    game.UpdateCombo();

                ball.gameObject.GetComponent<Ball>().Scored = false;
                ball.gameObject.GetComponent<Ball>().Thrown = false;
            }
        }
        else if(name.Equals("Handler"))
        {
            if (ball.gameObject.GetComponent<Ball>().Thrown)
            {
                if (!ball.gameObject.GetComponent<Ball>().Scored)
                    game.combo = 0;

                else if (ball.gameObject.GetComponent<Ball>().Scored)
                    game.UpdateCombo();

                ball.gameObject.GetComponent<Ball>().Scored = false;
                ball.gameObject.GetComponent<Ball>().Thrown = false;
            }
        }
        else if(ball.gameObject.name.Equals("left") || ball.gameObject.name.Equals("right"))
        {
            gameObject.GetComponent<Ball>().HitToBank = true;
        }
    }

    void OnTriggerExit(Collider collider)//when ball exits holder collider
    {
        if (collider.name.Equals("nullCollider"))
        {
            gameObject.GetComponent<Ball>().CanPickUp = true;
        }
        // Every collider leaving the object named nullCollider lowers the dock count by one.
        if (name.Equals("nullCollider"))
        {
            game.ballsInDock--;
        }
    }

}
