/*
 * On first run, seeds default music, sound and tips preferences. It scales screen ratios against a
 * 320×480 reference on phones, then loads the saved music and sound levels into public fields that
 * SaveSettings writes back. Start must run before SaveSettings; otherwise the fields still hold 0
 * and would overwrite the stored levels.
 */
using UnityEngine;

public class SettingsSliderRenderer : MonoBehaviour {
	
	[HideInInspector]
	public float musicsSliderValue;
	[HideInInspector]
	public float soundsSliderValue;

	private float screenRatioX = 1;
	private float screenRatioY = 1;
	
	// Use this for initialization
	void Start () 
	{
		// Defaults are written only when none of the three keys exist. If any one key is present,
		// the missing keys stay unset, and GetFloat below returns 0 for them.
		if( !PlayerPrefs.HasKey("music") && !PlayerPrefs.HasKey("sound") && !PlayerPrefs.HasKey("tips") )
		{
			PlayerPrefs.SetFloat("music", 0.5f);
			PlayerPrefs.SetFloat("sound", 0.7f);
			PlayerPrefs.SetInt("tips", 1);
		}
		
		DetectPlatform();
		
		if(platform == "phone")
		{
			// Dividing by a float keeps the result from truncating. Example: a 640×960 screen
			// gives 640/320 = 2.0 and 960/480 = 2.0.
			screenRatioX = Screen.width/320.0f;
			screenRatioY = Screen.height/480.0f;
			
			Debug.Log("screenRatioX = " + screenRatioX);
			Debug.Log("screenRatioY = " + screenRatioY);
		}
		else
		{
			screenRatioX = 1;
			screenRatioY = 1;
		}
		
		musicsSliderValue = PlayerPrefs.GetFloat("music");
		soundsSliderValue = PlayerPrefs.GetFloat("sound");
	}
	
	/// <summary>
	/// A platform that DetectPlatform doesn't match leaves this unchanged, so Start takes the 1:1
	/// ratio branch.
	/// </summary>
	private string platform = "";
	
	/// <summary>
	/// The checks run in sequence with no else. Only one RuntimePlatform value can match, so their
	/// order doesn't change the result.
	/// </summary>
	void DetectPlatform() 
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			platform = "desktop";	
		}
		
		if (Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			platform = "desktop";
		}
		
		if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			platform = "desktop";
		}
		
		if (Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			platform = "desktop";
		}
		
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			platform = "desktop";
		}
		
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			platform = "desktop";
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			platform = "phone";
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "phone";
		}
	}
	
	public GUISkin controlsguiskin;
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// Only the two levels are written; the tips key is left as it is.
	/// </summary>
	public void SaveSettings()
	{
		PlayerPrefs.SetFloat("music", musicsSliderValue);
		PlayerPrefs.SetFloat("sound", soundsSliderValue);
	}
}
