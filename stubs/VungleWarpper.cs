// Stand-in for the Vungle video ad plug-in's wrapper: there is no ad network here, so no video is
// ever available.
public class VungleWarpper
{
    public enum Gender { MALE, FEMALE }

    public void init(string appId, int age, Gender gender) { System.Console.WriteLine("[Vungle] set up for " + appId); }

    public bool isVideoAvailable() { return false; }

    public void displayAdvert() { System.Console.WriteLine("[Vungle] video ad"); }
}
