// The host's commands: typed lines become touches, physics contacts and waits, and reports of what a
// screen would show. An unknown name or command is said, not thrown.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// A swipe takes seven frames: Began, then five Moved touches at one fifth, two fifths and
        /// so on up to the whole way, then Ended. From (0, 0) to (100, 50), the moves fall at (20,
        /// 10), (40, 20), (60, 30), (80, 40) and (100, 50).
        /// </summary>
        const int SwipeSteps = 5;

        /// <summary>A clean engine and services, with the two scenes registered.</summary>
        public static void Reset()
        {
            Engine.Reset();
            PlayGameServices.signedIn = false;
            PlayGameServices.bestScores.Clear();
            PlayGameServices.unlockedAchievements.Clear();
            Scenes.Register();
        }

        /// <summary>Loads the menu scene and runs its first frame.</summary>
        public static void Start()
        {
            Application.LoadLevel("menu_FREE");
            Engine.Frame();
            Engine.Frame();
        }

        /// <summary>NAME or NAME#N: the first, or the N-th, active object of that name.</summary>
        public static GameObject Find(string name, bool activeOnly = true)
        {
            // N counts from 1, and a missing or unreadable N means the first object, so "ball#2"
            // gives index 1 and "ball" or "ball#x" gives index 0.
            string[] parts = name.Split('#');
            int index = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n - 1 : 0;
            GameObject[] named = Engine.Live().Where(g => g.name == parts[0]).ToArray();
            GameObject[] active = named.Where(g => g.activeInHierarchy).ToArray();
            if (index < active.Length) return active[index];
            // With activeOnly false, an index past the active objects counts among all objects of
            // that name, active or not. Past those too, the result is null.
            return activeOnly || index >= named.Length ? null : named[index];
        }

        /// <summary>
        /// The main camera gives a Vector3, and its z is dropped in the conversion to Vector2.
        /// </summary>
        public static Vector2 ScreenPoint(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        /// <summary>
        /// Each touch is one finger with id 0 and gets a frame of its own, so scripts see Began and
        /// Ended on separate frames and a tap lasts two frames.
        /// </summary>
        static void Touch(TouchPhase phase, Vector2 at)
        {
            Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = at });
            Engine.Frame();
        }

        public static void Tap(Vector2 at)
        {
            Touch(TouchPhase.Began, at);
            Touch(TouchPhase.Ended, at);
        }

        public static void Swipe(Vector2 from, Vector2 to)
        {
            Touch(TouchPhase.Began, from);
            for (int step = 1; step <= SwipeSteps; step++)
                Touch(TouchPhase.Moved, from + new Vector2((to.x - from.x) * step / SwipeSteps, (to.y - from.y) * step / SwipeSteps));
            Touch(TouchPhase.Ended, to);
        }

        /// <summary>
        /// The invariant culture makes "1.5" a number whatever the machine's locale. Format keeps
        /// at most four decimals and drops trailing zeros, so 2.5 shows as "2.5" and 1/3 as
        /// "0.3333".
        /// </summary>
        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
        static string Format(float f) { return f.ToString("0.####", CultureInfo.InvariantCulture); }

        public static void Run(string line)
        {
            // Words are split on spaces and tabs, and a blank line does nothing. A bad number or a
            // missing word is printed instead of thrown, so the input loop goes on. Other
            // exceptions are not caught here.
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            try { Command(words); }
            catch (FormatException) { Console.WriteLine("bad number in: " + line); }
            catch (IndexOutOfRangeException) { Console.WriteLine("missing arguments in: " + line); }
        }

        static GameObject Named(string name)
        {
            // Only active objects count here; Show uses Find directly to reach inactive ones.
            GameObject g = Find(name);
            if (g == null) Console.WriteLine("no active object named " + name);
            return g;
        }

        static void Command(string[] w)
        {
            GameObject a, b;
            switch (w[0])
            {
                case "tap":
                    if ((a = Named(w[1])) != null) Tap(ScreenPoint(a));
                    break;
                case "touch":
                    Tap(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "swipe":
                    // Four words mean an object and an end point, and any other count means four
                    // numbers. So "swipe Play 10" reads "Play" as a number and reports a bad
                    // number.
                    if (w.Length == 4) { if ((a = Named(w[1])) != null) Swipe(ScreenPoint(a), new Vector2(Number(w[2]), Number(w[3]))); }
                    else Swipe(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4])));
                    break;
                case "enter":
                case "exit":
                    // Both names must be active objects. Each gets the message with the other's
                    // collider, and objects without a handler are passed over.
                    if ((a = Named(w[1])) == null || (b = Named(w[2])) == null) break;
                    string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                    Collider sensor = a.collider, other = b.collider;
                    a.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
                    b.SendMessage(message, sensor, SendMessageOptions.DontRequireReceiver);
                    break;
                case "hit":
                    if ((a = Named(w[1])) == null || (b = Named(w[2])) == null) break;
                    // The second object keeps its direction with its speed set to the given one,
                    // or moves along +z if at rest: speed 3 on a velocity of (0, -4, 0) gives (0,
                    // -3, 0). Both objects get a relativeVelocity of (0, 0, speed) whatever the
                    // direction.
                    float speed = Number(w[3]);
                    // The second object runs into the first at that speed.
                    if (b.rigidbody != null)
                        b.rigidbody.velocity = b.rigidbody.velocity.sqrMagnitude > 0 ? Vector3.Normalize(b.rigidbody.velocity) * speed : new Vector3(0, 0, speed);
                    Vector3 relative = new Vector3(0, 0, speed);
                    a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = relative }, SendMessageOptions.DontRequireReceiver);
                    b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = relative }, SendMessageOptions.DontRequireReceiver);
                    break;
                case "wait":
                    // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames,
                    // and a negative time runs none.
                    Frames((int)Math.Round(Number(w[1]) * 60));
                    break;
                case "show":
                    Show(w[1]);
                    break;
                case "prefs":
                    foreach (string key in w.Skip(1)) Console.WriteLine(key + " = " + Pref(key));
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0] + " (tap, touch, swipe, enter, exit, hit, wait, show, prefs)");
                    break;
            }
        }

        static void Show(string name)
        {
            GameObject g = Find(name, false);
            if (g == null) { Console.WriteLine("no object named " + name); return; }
            Vector2 p = ScreenPoint(g);
            string report = name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", at (" + Format(p.x) + ", " + Format(p.y) + ")";
            if (g.GetComponent<TextMesh>() != null) report += ", text \"" + g.GetComponent<TextMesh>().text + "\"";
            if (g.rigidbody != null) report += ", velocity " + g.rigidbody.velocity;
            Console.WriteLine(report);
        }

        public static string Pref(string key)
        {
            if (!PlayerPrefs.HasKey(key)) return "not set";
            // The type is found by asking for each with a default no stored value is expected to
            // equal: int.MinValue for ints, then NaN for floats. A key that answers neither is
            // read as a string.
            if (PlayerPrefs.GetInt(key, int.MinValue) != int.MinValue) return PlayerPrefs.GetInt(key).ToString();
            if (!float.IsNaN(PlayerPrefs.GetFloat(key, float.NaN))) return Format(PlayerPrefs.GetFloat(key));
            return PlayerPrefs.GetString(key);
        }
    }
}
