// Stand-in for the 2D Toolkit plug-in's sprite components: plain state (clip, frame, colour).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipPlaying { get; private set; }
    public int frame { get; private set; }

    public void Play(string name) { clipPlaying = name; }
    public void Stop() { clipPlaying = null; }
    public void SetFrame(int currFrame) { frame = currFrame; }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}
