using UnityEngine;

public class HighScoreRunner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// flag is ignored; this only plays the default animation.
	/// </summary>
	public void runAnimation (bool flag) {
		animation.Play();
	}
}
