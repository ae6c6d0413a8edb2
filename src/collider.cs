/*
 * Handles ball contacts, choosing behaviour by this object's name. The "drop" trigger scores balls
 * not flagged ShootedInTimer. The other triggers and colliders end a thrown ball's throw and clear
 * the combo if it missed.
 */
using UnityEngine;

public class collider : MonoBehaviour 
{
	private main game;

	void Start () 
	{
		// Needs a main component on the main camera, or game stays null.
		game = Camera.main.GetComponent<main>();
	}
	
	void OnTriggerEnter(Collider ball)
	{
		if(name == "drop")
		{
			ball.name="ball";
			game.PlaySound("drop", ball.gameObject, Random.Range(0f, 2f));
			// Balls flagged ShootedInTimer still play the drop sound but add no score.
			if(!ball.gameObject.GetComponent<Ball>().ShootedInTimer)
			{
				game.Scores();
				ball.gameObject.GetComponent<Ball>().Scored = true;
			}
		}
		else if(name =="nullCollider")
		{
			if(ball.gameObject.GetComponent<Ball>().Thrown)
			{
				// A thrown ball arriving here without Scored set counts as a miss, ending the
				// combo.
				if(!ball.gameObject.GetComponent<Ball>().Scored)
				{
					game.combo = 0;
				}
				
				// Clearing Thrown stops later contacts from resetting the combo for this throw.
				ball.gameObject.GetComponent<Ball>().Scored = false;
				ball.gameObject.GetComponent<Ball>().Thrown = false;
			}
		}
		else if(name =="nullz")
		{
			if(ball.gameObject.GetComponent<Ball>().Thrown)
			{
				if(!ball.gameObject.GetComponent<Ball>().Scored)
				{
					game.combo = 0;
				}
				
				ball.gameObject.GetComponent<Ball>().Scored = false;
				ball.gameObject.GetComponent<Ball>().Thrown = false;
			}
		}
	}
	
	void OnCollisionEnter(Collision ball)
	{
		print ("OnCollisionEnter: " + ball.gameObject.name);
		
		if(name == "TaroMain")
		{
			if(ball.gameObject.GetComponent<Ball>().Thrown)
			{
				if(!ball.gameObject.GetComponent<Ball>().Scored)
				{
					game.combo = 0;
				}
				
				ball.gameObject.GetComponent<Ball>().Scored = false;
				ball.gameObject.GetComponent<Ball>().Thrown = false;
			}
		}
		else if(name =="Handler")
		{
			if(ball.gameObject.GetComponent<Ball>().Thrown)
			{
				if(!ball.gameObject.GetComponent<Ball>().Scored)
				{
					game.combo = 0;
				}
				
				ball.gameObject.GetComponent<Ball>().Scored = false;
				ball.gameObject.GetComponent<Ball>().Thrown = false;
			}
		}
	}
	
	void OnTriggerExit(Collider ball)
	{
		if(name == "nullCollider")
		{
			// Leaving this trigger lowers the dock count and lets the ball score again.
			game.ballsInDock--;
			ball.gameObject.GetComponent<Ball>().ShootedInTimer = false; 
		}
	}
}
