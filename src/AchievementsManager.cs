/*
 * Keeps the achievement ID list alive across scene loads and unlocks an achievement the first time
 * its index is completed. A PlayerPrefs flag of 1 under each unlocked ID marks it as done, so a
 * repeat call for the same index does nothing. Each first unlock also adds one to the stored
 * "BonusPercentage" integer.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour {

    public string[] Achievements
    {
        get { return achievements; }
    }

    /// <summary>
    /// Callers pass a zero-based position, so index 0 maps to the first of these 31 IDs. An index
    /// outside 0–30 throws IndexOutOfRangeException before anything is saved.
    /// </summary>
    private string[] achievements = {
    "ACHIEVEMENT_ID_01",
    "ACHIEVEMENT_ID_02",
    "ACHIEVEMENT_ID_03",
    "ACHIEVEMENT_ID_04",
    "ACHIEVEMENT_ID_05",
    "ACHIEVEMENT_ID_06",
    "ACHIEVEMENT_ID_07",
    "ACHIEVEMENT_ID_08",
    "ACHIEVEMENT_ID_09",
    "ACHIEVEMENT_ID_10",
    "ACHIEVEMENT_ID_11",
    "ACHIEVEMENT_ID_12",
    "ACHIEVEMENT_ID_13",
    "ACHIEVEMENT_ID_14",
    "ACHIEVEMENT_ID_15",
    "ACHIEVEMENT_ID_16",
    "ACHIEVEMENT_ID_17",
    "ACHIEVEMENT_ID_18",
    "ACHIEVEMENT_ID_19",
    "ACHIEVEMENT_ID_20",
    "ACHIEVEMENT_ID_21",
    "ACHIEVEMENT_ID_22",
    "ACHIEVEMENT_ID_23",
    "ACHIEVEMENT_ID_24",
    "ACHIEVEMENT_ID_25",
    "ACHIEVEMENT_ID_26",
    "ACHIEVEMENT_ID_27",
    "ACHIEVEMENT_ID_28",
    "ACHIEVEMENT_ID_29",
    "ACHIEVEMENT_ID_30",
    "ACHIEVEMENT_ID_31"
};

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

	// Use this for initialization
	void Start () 
    {
	
	}

    public void CompletAchievementAtIndex(int index)
    {
        // A missing key reads as 0, so a never-unlocked ID passes this check.
        if (PlayerPrefs.GetInt(achievements[index], 0) != 1)
        {
            PlayGameServices.setAchievementToastSettings(GPGToastPlacement.Default, 0);
            PlayGameServices.unlockAchievement(achievements[index], true);
            PlayerPrefs.SetInt(achievements[index], 1);
            // Example: three first-time unlocks, starting with no key, raise BonusPercentage
            // 0→1→2→3.
            int bonusPercentage = PlayerPrefs.GetInt("BonusPercentage", 0);
            bonusPercentage += 1;
            PlayerPrefs.SetInt("BonusPercentage", bonusPercentage);        
        }
    }

}
