// Stand-in for the iTween tweening library, which no registry serves: a small working replacement,
// not the library. Each tween is a component on its target that takes the world position,
// localScale or eulerAngles from where they are to the given value over "time" seconds of game
// time along its ease curve, then sends "oncomplete" to "oncompletetarget". Keys ignore case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad,
        easeOutBounce
    }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        // A new tween replaces one of the same kind still running on the target.
        foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToArray())
        {
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.from = tween.Value;
        tween.to = (Vector3)args[kind];
    }

    Vector3 Value
    {
        get => kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
        set
        {
            if (kind == "position")
            {
                transform.position = value;
            }
            else if (kind == "scale")
            {
                transform.localScale = value;
            }
            else
            {
                transform.eulerAngles = value;
            }
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1f);
        Value = Vector3.Lerp(from, to, Ease(args["easetype"] is EaseType ease ? ease : EaseType.linear, t));
        if (t < 1f)
        {
            return;
        }
        Destroy(this);
        if (args["oncomplete"] is string message)
        {
            ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage(message);
        }
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeOutQuad:
                return 1f - (1f - t) * (1f - t);
            case EaseType.easeOutBounce:
                // Four falling arcs, each lower than the last, landing at 1.
                if (t < 1f / 2.75f)
                {
                    return 7.5625f * t * t;
                }
                float[] lands = { 1.5f, 2.25f, 2.625f }, heights = { 0.75f, 0.9375f, 0.984375f };
                int arc = t < 2f / 2.75f ? 0 : t < 2.5f / 2.75f ? 1 : 2;
                t -= lands[arc] / 2.75f;
                return 7.5625f * t * t + heights[arc];
            default:
                return t;
        }
    }
}
