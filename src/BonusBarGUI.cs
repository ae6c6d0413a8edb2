using UnityEngine;
using System.Collections;
 
/// <summary>
/// Slides down, stays m_timeVisible seconds, slides away while shrinking, then counts the bonus
/// into the score and deactivates itself. OnEnable restarts the cycle.
/// </summary>
public class BonusBarGUI : MonoBehaviour
{	
	float m_animateSpeed = 10.0f; //the speed of pop in or pop out
	float m_timeVisible = 3.0f; //the lenght of time when this gui is visible on screen
	string m_textForDisplay = string.Empty; //text shown on the bar
	
	// parts of the Box
	public Texture2D m_bonusTexture = null; //background texture of the box
	
	// positions of parts
	Rect m_parentRect; //position of the parent box
	Rect m_barRect; //position of the background box
	Rect m_textRect; //position of the text rect
	
	//states
	bool m_goDown = false; //check if the box is going down
	bool m_disappear = false; //check is going to disappear
	
	public GUIStyle m_textStyle = null; //the text style for scoving bonus; 
	
	public AudioClip m_objsSound;//sound played when the bar appears
	
	float m_oldTime; //record the old time to calculate the lenght of visible
	
	float m_scrRatio; //screen ratio of width
	
	public Font m_ipadFont;

	public bool coroutineStarted = false;
	bool increased = false;
	
	// Use this for initialization
	void Start ()
	{
		// Sizes scale against a 960-pixel-high screen; at height 480 the ratio is 0.5 and the
		// speed is 5.
		m_scrRatio = (float)Screen.height / 960;
		m_animateSpeed = 10.0f * m_scrRatio;
		
		m_parentRect = new Rect();
        m_parentRect.x = 0;
        m_parentRect.y = -m_bonusTexture.height * m_scrRatio;
        m_parentRect.width = Screen.width;
        m_parentRect.height = Screen.height;

        m_barRect = new Rect();
        m_barRect.x = (Screen.width - m_bonusTexture.width*m_scrRatio) / 2;
        m_barRect.y = 0;
        m_barRect.width = m_bonusTexture.width * m_scrRatio;
        m_barRect.height = m_bonusTexture.height * m_scrRatio;

        m_textRect = new Rect();
        m_textRect.x = m_barRect.x + 185 * m_scrRatio;
        m_textRect.y = m_barRect.y + 54 * m_scrRatio;
        m_textRect.width = m_barRect.width;
        m_textRect.height = 40* m_scrRatio;
	}
	
	//initialization when this gui is restarting
	void OnEnable()
	{
		m_goDown = true;
		m_disappear = false;
		m_parentRect = new Rect(0, -m_bonusTexture.height * m_scrRatio, Screen.width, Screen.height);
		audio.PlayOneShot(m_objsSound);
		coroutineStarted = false;
		increased = false;
	}

	IEnumerator AddAdvancedPoints(float totalTime)
	{
		
		int bPerc = PlayerPrefs.GetInt("BonusPercentage",0);
		// Integer division truncates: score 250 at 7% gives 17.
		int advanced = ((main.score * bPerc)/ 100);
		TextMesh scoreLCD = GameObject.Find("score").GetComponent<TextMesh>();
		TextMesh highScoreLCD = GameObject.Find("highscore").GetComponent<TextMesh>();
		TextMesh pointsLCD = GameObject.Find("totalPoints").GetComponent<TextMesh>();
		bool highscoreneedschange = false;
		// Decided before counting, so the high-score display follows only when the final total
		// beats the stored high, and only once the running score has passed it.
		if((advanced + main.score) > PlayerPrefs.GetInt("high"))
		{
			highscoreneedschange = true;
		}
		
		if(advanced != 0)
		{
			float interval = 0.0001f;
			int points = PlayerPrefs.GetInt("totalpoints");
			for(int i = 0; i < advanced; i++)
			{
				// Even a tiny wait yields at least one frame, so counting takes about one frame
				// per point.
				yield return new WaitForSeconds(interval);
				main.score ++;
				points ++;
				pointsLCD.text = points + string.Empty;
				scoreLCD.text = main.score + string.Empty;
				if(highscoreneedschange && main.score > PlayerPrefs.GetInt("high"))
				{
					highScoreLCD.text = main.score + string.Empty;
				}
			}
			PlayerPrefs.SetInt("totalpoints",points);
			if ((main.score) > PlayerPrefs.GetInt ("high")) {
				PlayerPrefs.SetInt ("high", main.score);
			}
			yield return new WaitForSeconds(0.5f);
			this.gameObject.SetActive(false);
			increased = true;
		}
		else
		{
			gameObject.SetActive(false);
			increased = true;
			yield return true;
		}
		
	}
	
	void OnGUI()
	{
		if(m_goDown)
		{
			// OnGUI can run several times per frame, so this speed is per call, not per second.
			m_parentRect.y += m_animateSpeed;
			if(m_parentRect.y >= 0)
			{
				m_parentRect.y = 0;
				m_goDown = false;
				m_disappear = false;
				m_oldTime = Time.realtimeSinceStartup;
			}
		}
		
		// The coroutineStarted guard starts the points coroutine only once per showing.
		if(m_disappear && !coroutineStarted)
		{
			m_parentRect.y += m_animateSpeed;
			m_parentRect.x += 2*m_animateSpeed + 2.0f;
			m_parentRect.width *= (4f/5f);
			m_parentRect.height *= (4f/5f); m_parentRect.height -= 20;
			if(m_parentRect.y >= m_bonusTexture.height * m_scrRatio)
			{
				m_parentRect.y =  m_bonusTexture.height * m_scrRatio;
				m_disappear = false;
				m_goDown = false;
				StartCoroutine("AddAdvancedPoints",1.0f);
				coroutineStarted = true;
			}
		}
		
		if(!m_goDown && !m_disappear && m_parentRect.y > - m_bonusTexture.height)
		{
			if(Time.realtimeSinceStartup - m_oldTime > m_timeVisible)
			{
				m_oldTime = Time.realtimeSinceStartup;
				m_disappear = true;
				m_goDown = false;
			}
		}
		
		GUI.depth = -1;
		GUI.BeginGroup(m_parentRect);
        GUI.DrawTexture(m_barRect, m_bonusTexture);
		int bPerc = PlayerPrefs.GetInt("BonusPercentage",0);
		// Recomputed from the current score on every call, so the shown amount grows while points
		// are being added.
		m_textForDisplay = bPerc + "% - " + (main.score * bPerc / 100) + " Score";
        GUI.Label(m_textRect, m_textForDisplay, m_textStyle);
		GUI.EndGroup();
	}
}
