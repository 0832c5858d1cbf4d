// Stand-in for iTween, an outside animation library: ScaleTo really animates localScale, as a
// component on the target that runs each frame, and ends exactly on the target scale.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo, easeInQuart, easeOutBack, easeInBack }

    Vector3 from, to;
    float time, elapsed;
    bool ignoreTimeScale;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) { hash[args[i]] = args[i + 1]; }
        return hash;
    }

    // The axes given ("x", "y", "z") go to their values over "time" seconds, on unscaled time when
    // "ignoretimescale" is true. A new ScaleTo replaces one still running on the object.
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        for (iTween old; (old = target.GetComponent<iTween>()) != null;) { Destroy(old); }
        var tween = target.AddComponent<iTween>();
        var scale = target.transform.localScale;
        tween.from = scale;
        tween.to = new Vector3(Value(args, "x", scale.x), Value(args, "y", scale.y), Value(args, "z", scale.z));
        tween.time = Value(args, "time", 1f);
        tween.ignoreTimeScale = args["ignoretimescale"] is true;
        tween.ease = args["easetype"] is EaseType ease ? ease : EaseType.easeOutExpo;
    }

    static float Value(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed >= time)
        {
            transform.localScale = to;
            Destroy(this);
            return;
        }
        float e = Ease(elapsed / time);
        transform.localScale = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
    }

    float Ease(float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            default: return 1f - MathF.Pow(2f, -10f * t);
        }
    }
}
