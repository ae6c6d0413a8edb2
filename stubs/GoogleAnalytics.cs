// Stand-in for the Google Analytics plug-in: the one in the scene prints the screens logged.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { System.Console.WriteLine("[Analytics] screen: " + title); }
}
