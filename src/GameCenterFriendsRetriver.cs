using UnityEngine;
using System.Collections;

/// <summary>
/// this class changes texture of play again back ground texture.
/// m_disable is set to true through HideScoreRender, which disables this component.
/// </summary>

public class GameCenterFriendsRetriver : MonoBehaviour {
	
	private bool m_IndicatorStatus;
	public Texture2D GameOverBackGroundText;
	public Texture2D GameOverBackGroundText_Iphone5;
	/// <summary>
	/// Static, so HideScoreRender sets it for every instance at once, and each one turns itself off
	/// on its next Update.
	/// </summary>
	private static bool m_disable;
	
	void Start () 
	{		
		// Start clears the flag, so a hide request made before Start runs is lost.
		m_disable = false;
		// Always applies the Iphone5 texture; GameOverBackGroundText is never assigned here.
		GetComponent<MeshRenderer>().material.mainTexture = GameOverBackGroundText_Iphone5;
	}

        private static void EnableHighScore()
        {
        }
	
	void OnEnable () 
	{
        EnableScoreBoard();
	}

        public static void EnableScoreBoard()
        {
                  EnableHighScore();
        }
	
	IEnumerator startindicator()
	{
		yield return new WaitForSeconds(1.0f);
		m_IndicatorStatus=true;
		yield return new WaitForSeconds(2.0f);
		m_IndicatorStatus=false;
	}


        public static void HideScoreRender()
        {
                    m_disable = true;
        }

	
	void OnDisable () 
	{
	}
	
	void Update ()
	{
		if(m_disable)
		{
			// Turning this component off also stops Update, so the check runs only once after
			// hiding.
			GetComponent<GameCenterFriendsRetriver>().enabled = false;

		}
	}
}
