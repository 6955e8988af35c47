// Stand-in for the tween library's TweenPosition and TweenRotation: they move their transform
// over game time while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    /// <summary>How far the tween has gone, from 0 (from) to 1 (to).</summary>
    public float tweenFactor;
    protected bool loop;
    int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }

    public void ResetToBeginning()
    {
        tweenFactor = direction > 0 ? 0 : 1;
        Apply(tweenFactor);
    }

    void Update()
    {
        tweenFactor += direction * Time.deltaTime / duration;
        if (loop)
            tweenFactor -= (float)System.Math.Floor(tweenFactor);
        else if (tweenFactor >= 1 || tweenFactor <= 0)
        {
            tweenFactor = tweenFactor >= 1 ? 1 : 0;
            enabled = false;
        }
        Apply(tweenFactor);
    }

    protected abstract void Apply(float factor);
}

/// <summary>Moves localPosition from `from` to `to`, once, and stops at the end.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>Turns between two Euler angles over and over while enabled, like a wheel.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    public TweenRotation() { loop = true; }
    protected override void Apply(float factor) { transform.rotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}
