// Stand-in for the LeanTween package: value and move tweens with a few ease curves, advanced
// each frame with scaled time by a hidden object that survives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeInOutSine }

/// <summary>
/// One running tween: a value handed to a callback, or an object moved to a target's position.
/// </summary>
public class LTDescr
{
    internal GameObject gameObject;
    internal Action<float> callback;
    internal float from, to, time, passed;
    internal Transform moveTarget;
    internal Vector3 moveStart;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    internal float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutSine: return MathF.Sin(t * MathF.PI / 2f);
            case LeanTweenType.easeInOutSine: return -(MathF.Cos(MathF.PI * t) - 1f) / 2f;
            default: return t;
        }
    }

    /// <summary>
    /// Returns false once the tween is over and should be dropped.
    /// </summary>
    internal bool Advance(float deltaTime)
    {
        if (gameObject == null || (callback == null && moveTarget == null))
            return false;
        passed += deltaTime;
        bool done = passed >= time;
        float t = done ? 1f : Ease(passed / time);
        if (callback != null)
            callback(done ? to : from + (to - from) * t);
        else
            gameObject.transform.position = done ? moveTarget.position : moveStart + (moveTarget.position - moveStart) * t;
        return !done;
    }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    public static LTDescr value(GameObject gameObject, Action<float> callback, float from, float to, float time)
    {
        return Add(new LTDescr { gameObject = gameObject, callback = callback, from = from, to = to, time = time });
    }

    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        return Add(new LTDescr { gameObject = gameObject, moveTarget = to, moveStart = gameObject.transform.position, time = time });
    }

    public static void reset()
    {
        tweens.Clear();
    }

    static LTDescr Add(LTDescr tween)
    {
        if (runner == null)
        {
            // A missing runner means the world was reset, so older tweens go too.
            tweens.Clear();
            GameObject go = new GameObject("LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        // Callbacks may add tweens or reset, so work on a copy and skip what was dropped.
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
                continue;
            if (!tween.Advance(deltaTime))
                tweens.Remove(tween);
        }
    }
}

class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update(Time.deltaTime);
    }
}
