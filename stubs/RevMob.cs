// Stand-in for the RevMob ad plug-in: prints what would be shown.
using System.Collections.Generic;

public class RevMob
{
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        System.Console.WriteLine("[RevMob] set up for " + appIds["Android"]);
        return new RevMob();
    }

    public RevMobFullscreen CreateFullscreen() { return new RevMobFullscreen(); }
}

public class RevMobFullscreen
{
    public void Show() { System.Console.WriteLine("[RevMob] fullscreen ad"); }
}
