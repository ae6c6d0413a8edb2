// Stand-in for the Android device's native side: dialogs, toasts, the rating prompt and the more-apps
// page are printed as the device would show them; saved pictures are written as PNG files into the
// Pictures folder under the working directory.
using System;
using System.IO;

public class NativeStuffWrapper
{
    public static string PictureFolder { get { return Path.Combine(Directory.GetCurrentDirectory(), "Pictures"); } }

    public void init() { Console.WriteLine("[Device] native side set up"); }

    public void MessageBox(string gameObject, string title, string text, string posBtn, string negBtn)
    {
        Console.WriteLine("[Device] dialog: " + title + " | " + text + " | [" + posBtn + "] [" + negBtn + "]");
    }

    public void ShowToast(string text) { Console.WriteLine("[Device] toast: " + text); }

    public void ShowRateUS() { Console.WriteLine("[Device] rate-us prompt"); }

    public void ShowMoreApps() { Console.WriteLine("[Device] more apps page"); }

    public void SaveImageToLibrary(string name, byte[] data)
    {
        Directory.CreateDirectory(PictureFolder);
        File.WriteAllBytes(Path.Combine(PictureFolder, name + ".png"), data);
        Console.WriteLine("[Device] picture saved: " + name + ".png");
    }
}
