// Stand-in of LeanTween (no registry serves it): linear move, moveLocalY and rotateAround tweens,
// advanced by the host's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal int passes = 1;
    internal bool begun;
    internal Action begin, onComplete;
    internal Action<float> apply;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    // -1 repeats forever; each pass starts again from the start values.
    public LTDescr setRepeat(int repeat)
    {
        passes = repeat;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
    {
        LTDescr d = new LTDescr { target = target, time = time, begin = begin, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = gameObject.transform.position, t => gameObject.transform.position = Vector3.Lerp(from, to, t));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = gameObject.transform.localPosition, t => gameObject.transform.localPosition = new Vector3(from.x, from.y + (to - from.y) * t, from.z));
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Quaternion from = Quaternion.identity;
        return Add(gameObject, time, () => from = gameObject.transform.rotation, t => gameObject.transform.rotation = from * Quaternion.AngleAxis(add * t, axis));
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr d in tweens.ToList())
        {
            d.passed += deltaTime;
            if (d.target == null) tweens.Remove(d);
            if (d.target == null || d.passed < d.delay) continue;
            if (!d.begun)
            {
                d.begun = true;
                d.begin();
            }
            float t = d.time > 0 ? Mathf.Clamp01((d.passed - d.delay) / d.time) : 1;
            d.apply(t);
            if (t < 1) continue;
            if (d.passes < 0 || --d.passes > 0)
            {
                d.passed = d.delay;
                continue;
            }
            tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }
}
