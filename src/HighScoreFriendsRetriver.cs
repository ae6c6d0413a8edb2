using UnityEngine;
using System.Collections;

/// <summary>
/// This class is not being used here because it's app dependent , it aims to retrieve the HighScore of the user 
/// while starting and user can use to show his friends to his friends, since game center features are taken care.
/// I'm not using here. Simply returning co-routines.
/// </summary>

public class HighScoreFriendsRetriver : MonoBehaviour {

	/// <summary>
	/// Set true one second after enabling and false two seconds later; nothing here reads it.
	/// </summary>
	private bool m_IndicatorStatus;
	public Texture2D HighBackGroundText;
	public Texture2D Iphone5BackGroundText;
	
	void Start () 
	{
		// Always uses the Iphone5 texture, whatever the device.
		GetComponent<MeshRenderer>().material.mainTexture = Iphone5BackGroundText;
	}
	
	void EnableHighScore()
	{

	}
	
	void OnEnable () 
	{
		EnableHighScore();
		// Started by name, so StopCoroutine("startindicator") can stop it; every enable starts a
		// fresh run.
		StartCoroutine("startindicator");
	}
	
	IEnumerator startindicator()
	{
		yield return new WaitForSeconds(1.0f);
		m_IndicatorStatus=true;
		yield return new WaitForSeconds(2.0f);
		m_IndicatorStatus=false;
	}
	
	void OnDisable () 
	{
	}
	
	void OnGUI()
	{
	}
	
	void Update ()
	{
	}
}
