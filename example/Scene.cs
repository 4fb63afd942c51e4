/*
 * Drives one scene at a time. Load resets the engine, the Android call log and the preferences,
 * then runs the builder for the named scene. Do turns a text command into simulated input, time,
 * preferences or a direct call on a scene component. Only wait returns a report, from Line, which
 * joins the describe closure with the time, any requested level and the engine log. Commands check
 * the retry, trackable and mail fields for null to tell whether the current scene supports them;
 * the static helpers give every builder the same blank art, colliders and HUD.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part for one scene: it assembles the scene's objects in code, with the fields the
/// scripts use set as the level's scene sets them (art is blank), then runs typed commands.
/// </summary>
public partial class Scene : IDisposable
{
    /// <summary>
    /// Same names, in the same order, as the cases in Load.
    /// </summary>
    public static readonly string[] Names = { "level1", "level2", "level3", "level4", "level5", "menu", "selector", "card", "push", "mail" };

    public readonly string name;
    Func<string> describe;
    Action retry;
    TrackableBehaviour trackable;
    public MailEndpoint endpoint;
    public MailHandler mail;
    /// <summary>
    /// The one scene alive; Load disposes it before building the next.
    /// </summary>
    static Scene current;

    Scene(string name) { this.name = name; }

    public static Scene Load(string name)
    {
        // The previous scene's mail endpoint, if any, is disposed before anything is rebuilt.
        if (current != null) current.Dispose();
        Engine.Reset();
        AndroidJavaObject.calls.Clear();
        Prefs.IsReplay = Prefs.isDemo = false;
        // A fresh copy of the dates held at start, so whatever a scene or a launch command did to
        // the list is undone, and shippedDates itself is never handed out.
        Prefs.launchDate = new List<DateTime>(shippedDates);
        Scene s = current = new Scene(name);
        switch (name)
        {
            case "level1": s.Level1(); break;
            case "level2": s.Level2(); break;
            case "level3": s.Level3(); break;
            case "level4": s.Level4(); break;
            case "level5": s.Level5(); break;
            case "menu": s.Menu(); break;
            case "selector": s.Selector(); break;
            case "card": s.Card(); break;
            case "push": s.Push(); break;
            case "mail": s.Mail(); break;
            // An unknown name throws ArgumentException after the reset above has already run.
            default: throw new ArgumentException("no scene " + name);
        }
        return s;
    }

    /// <summary>
    /// The static initializer runs before Load is first used, so this keeps the launch dates Prefs
    /// held before any scene or command changed them.
    /// </summary>
    static readonly List<DateTime> shippedDates = new List<DateTime>(Prefs.launchDate);

    public void Dispose()
    {
        if (endpoint != null) endpoint.Dispose();
    }

    public static T Get<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }

    /// <summary>Runs one command; a wait returns the line of what the scene shows, a bad argument one line that says so.</summary>
    public string Do(string command)
    {
        // Words are split on spaces with empty ones dropped, so "wait  1" and "wait 1" are the
        // same; a blank command returns null.
        string[] w = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        try
        {
            return Command(w, command);
        }
        catch (BadArgument)
        {
            // Only BadArgument is caught here; any other exception thrown by a script goes on to
            // the caller.
            return "bad argument: " + command;
        }
    }

    string Command(string[] w, string command)
    {
        // Missing arguments become empty strings, which Number, Named and Switch all reject as bad
        // arguments.
        string arg = w.Length > 1 ? w[1] : "", arg2 = w.Length > 2 ? w[2] : "";
        switch (w[0])
        {
            case "wait": Engine.Run(Number(arg)); return Line();
            case "key": Input.Press(Named<KeyCode>(arg)); return null;
            case "release": Input.Release(Named<KeyCode>(arg)); return null;
            // X and Y run 0 to 1 across the screen, as Viewport writes them: "touch 0.5 0.5" on a
            // 1024 by 576 screen presses at pixel (512, 288).
            case "touch": Input.Touch(new Vector2(Number(arg) * Screen.width, Number(arg2) * Screen.height)); return null;
            case "lift": Input.Lift(); return null;
            case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); return null;
            // "on" stands for an Android phone and "off" for a Linux player.
            case "phone": Application.platform = Switch(arg, "on", "off") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; return null;
            case "pref":
                int n;
                Prefs.Type type = Named<Prefs.Type>(arg);
                // The type is checked before the value, and nothing is set unless both parse.
                if (!int.TryParse(arg2, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) throw new BadArgument();
                Prefs.Set(type, n);
                return null;
            case "replay": Prefs.IsReplay = Switch(arg, "on", "off"); return null;
            case "demo": Prefs.isDemo = Switch(arg, "on", "off"); return null;
            // Only levels 2 and 4 set retry; elsewhere the command answers one line and does
            // nothing.
            case "retry": if (retry == null) return "retry: not in this scene"; retry(); return null;
            case "track":
                if (trackable == null) return "track: not in this scene";
                trackable.OnTrackerUpdate(Switch(arg, "found", "lost") ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                return null;
            case "launch":
                List<DateTime> dates = new List<DateTime>();
                // Every word after "launch" must be a yyyy-MM-dd date. One bad date throws before
                // Prefs is touched, and "launch" alone sets an empty list.
                for (int i = 1; i < w.Length; i++)
                {
                    DateTime date;
                    if (!DateTime.TryParseExact(w[i], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) throw new BadArgument();
                    dates.Add(date);
                }
                Prefs.launchDate = dates;
                return null;
            case "send":
                if (mail == null) return "send: not in this scene";
                // Only the first word after "send" is passed on, together with this scene's
                // MailHandler.
                MandrillApi.Instance.SendEmail(arg, mail);
                return null;
            default: return "unknown command: " + command;
        }
    }

    /// <summary>An argument that does not parse; the command answers one line and does nothing.</summary>
    sealed class BadArgument : Exception { }

    static float Number(string s)
    {
        float f;
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new BadArgument();
        return f;
    }

    static T Named<T>(string s) where T : struct
    {
        T value;
        // Enum.TryParse also accepts numbers, and IsDefined then keeps only values that some
        // member has. Names must match in case exactly, so a member name written in another case,
        // or a number no member has, is a bad argument.
        if (!Enum.TryParse(s, out value) || !Enum.IsDefined(typeof(T), value)) throw new BadArgument();
        return value;
    }

    static bool Switch(string s, string on, string off)
    {
        // Only the two exact words pass; any other word, including one in a different case, is a
        // bad argument.
        if (s != on && s != off) throw new BadArgument();
        return s == on;
    }

    string Line()
    {
        // The time comes first with two decimals, e.g. "[1.50s]", followed by the scene's own
        // report.
        string line = string.Format(CultureInfo.InvariantCulture, "[{0:F2}s] {1}", Time.time, describe());
        if (Application.requestedLevel != null) line += " | level " + Application.requestedLevel;
        if (Engine.log.Count > 0) line += " | log: " + string.Join("; ", Engine.log);
        // The log is cleared after each report, so the next wait shows only entries added since.
        Engine.log.Clear();
        return line;
    }

    // Building blocks: blank art, sizes and tags as the scripts expect them.

    static GameObject Make(string name, float x, float y, Transform parent = null, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x, y and z are local to the parent; with no
        // parent they are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Collider2D Box2D(GameObject go, float w, float h)
    {
        Collider2D c = go.AddComponent<Collider2D>();
        c.size = new Vector2(w, h);
        // Every 2D box is a trigger; Box below lets the caller choose.
        c.isTrigger = true;
        return c;
    }

    static Collider Box(GameObject go, float w, float h, float d, bool trigger)
    {
        Collider c = go.AddComponent<Collider>();
        c.size = new Vector3(w, h, d);
        c.isTrigger = trigger;
        return c;
    }

    static SpriteRenderer Art(GameObject go, float w, float h)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.size = new Vector3(w, h, 1);
        return r;
    }

    static Rigidbody2D Body2D(GameObject go, float gravityScale, bool kinematic)
    {
        Rigidbody2D b = go.AddComponent<Rigidbody2D>();
        b.gravityScale = gravityScale;
        b.isKinematic = kinematic;
        return b;
    }

    static Sprite Blank(string name) { return new Sprite { name = name }; }
    static AudioClip Sfx(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Also sets the engine-wide screen size, so the last camera made decides what touch and aspect
    /// use.
    /// </summary>
    static Camera MakeCamera(float x, float y, float size, int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        // At z -10 and tagged MainCamera, so Camera.main finds it.
        GameObject go = Make("Main Camera", x, y, null, -10);
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographicSize = size;
        return cam;
    }

    /// <summary>The HUD of a level: points, target with DisplayPoints, pause button and failure popup.</summary>
    sealed class Hud
    {
        public TextMesh points, popupText;
        public GameObject target, popup, pause, root;

        /// <summary>The popup's retry: hides the popup, shows the pause button, then the manager's reset.</summary>
        public Action Retry(Action reset)
        {
            return () => { popup.SetActive(false); pause.SetActive(true); reset(); };
        }
    }

    static Hud MakeHud(Camera cam, float left, float top)
    {
        Hud h = new Hud();
        // The HUD root is the camera's child at z 10, so everything on it moves with the camera.
        h.root = Make("HUD", 0, 0, cam.transform, 10);
        h.points = Make("Points", left, top, h.root.transform).AddComponent<TextMesh>();
        h.points.text = "0";
        // The target text sits two units right of the points text.
        h.target = Make("TargetPoints", left + 2, top, h.root.transform);
        h.target.AddComponent<TextMesh>().text = "/ target";
        DisplayPoints display = h.root.AddComponent<DisplayPoints>();
        display.points = h.points.gameObject;
        display.targetPoints = h.target;
        // The pause button mirrors the points across the centre: with left -8, it sits at x 8.
        h.pause = Make("PauseButton", -left, top, h.root.transform);
        Box2D(h.pause, 1, 1);
        h.popup = Make("NegativeFeedbackPopUp", 0, 0, h.root.transform, -1);
        h.popupText = Make("Text", 0, 1, h.popup.transform).AddComponent<TextMesh>();
        // The popup starts hidden, in front of the rest of the HUD at z -1.
        h.popup.SetActive(false);
        return h;
    }

    static string Show(Hud h, Transform her)
    {
        // Reads as "points 0 at x -8.0 | target shown | popup down | her " followed by her
        // position, with dot decimals whatever the culture.
        return string.Format(CultureInfo.InvariantCulture, "points {0} at x {1:F1} | target {2} | popup {3} | her {4}",
            h.points.text, h.points.transform.localPosition.x, h.target.activeSelf ? "shown" : "hidden", h.popup.activeSelf ? "up" : "down", her.position);
    }
}
