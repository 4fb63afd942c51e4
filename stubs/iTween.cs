// Stand-in for the iTween plug-in: each tween applies its end value at once; Init, Stop and the
// shakes change nothing.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd last argument is dropped silently here, whereas iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void Init(GameObject target) { }
    public static void Stop(GameObject target) { }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { }

    public static void MoveTo(GameObject target, Vector3 position, float time) { target.transform.position = position; }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { target.transform.position += amount; }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }

    /// <summary>"x", "y" and "z" in whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        target.transform.eulerAngles += 360 * new Vector3(Amount(args, "x"), Amount(args, "y"), Amount(args, "z"));
    }

    public static void ColorTo(GameObject target, Color color, float time) { Paint(target, color, false); }

    /// <summary>"color", or "a" for the alpha alone.</summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        if (args.ContainsKey("color")) Paint(target, (Color)args["color"], false);
        if (args.ContainsKey("a")) Paint(target, new Color(0, 0, 0, Amount(args, "a")), true);
    }

    public static void FadeTo(GameObject target, float alpha, float time) { Paint(target, new Color(0, 0, 0, alpha), true); }
    public static void FadeTo(GameObject target, Hashtable args) { FadeTo(target, Amount(args, "alpha"), 0); }

    static float Amount(Hashtable args, string key) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0; }

    static void Paint(GameObject target, Color color, bool alphaOnly)
    {
        foreach (SpriteRenderer r in target.GetComponentsInChildren<SpriteRenderer>(true))
            r.color = alphaOnly ? new Color(r.color.r, r.color.g, r.color.b, color.a) : color;
    }
}
