/*
 * Starts the attached legacy animation whenever runAnimation is called.
 */
using UnityEngine;

public class TimePlusRunner : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	public void runAnimation(bool flag)
	{
		animation.Play();
	}
}
