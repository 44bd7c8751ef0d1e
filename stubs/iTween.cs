// Small working replacement of the iTween tweening asset: Hash, MoveTo, ScaleTo and RotateTo with
// the keys the scripts pass, matched whatever their case. A tween is a behaviour on its target that
// the frame loop runs in scaled time, so it halts while timeScale is 0. After its delay it changes
// only the axes given, linearly, over its time or at its speed; then it sends oncomplete to
// oncompletetarget (the tweened object when none is given). loop and pingPong never complete.
// islocal changes nothing, as the stand-in's transforms have no parent offsets.
// A new tween of the same kind on an object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeInBack, easeOutElastic }
    public enum LoopType { loop, pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float delay, time, elapsed = -1;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i].ToString().ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, "move", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, "scale", args);
    public static void RotateTo(GameObject target, Hashtable args) => Begin(target, "rotate", args);

    static void Begin(GameObject target, string kind, Hashtable args)
    {
        target.components.RemoveAll(c => c is iTween tween && tween.kind == kind);
        var added = target.AddComponent<iTween>();
        added.kind = kind;
        added.args = args;
        added.delay = Get(args, "delay") ?? 0;
    }

    static float? Get(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : null;

    ref Vector3 Value => ref (kind == "move" ? ref transform.localPosition : ref kind == "scale" ? ref transform.localScale : ref transform.eulerAngles);

    void Update()
    {
        if ((delay -= Time.deltaTime) > 0)
            return;
        if (elapsed < 0)
        {
            from = Value;
            to = new Vector3(Get(args, "x") ?? from.x, Get(args, "y") ?? from.y, Get(args, "z") ?? from.z);
            float distance = MathF.Sqrt((to.x - from.x) * (to.x - from.x) + (to.y - from.y) * (to.y - from.y) + (to.z - from.z) * (to.z - from.z));
            time = Get(args, "time") ?? distance / Get(args, "speed") ?? 1;
            elapsed = 0;
        }
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, 1);
        ref Vector3 value = ref Value;
        Axis(ref value.x, from.x, to.x, "x", t);
        Axis(ref value.y, from.y, to.y, "y", t);
        Axis(ref value.z, from.z, to.z, "z", t);
        if (t < 1)
            return;
        switch (args["looptype"])
        {
            case LoopType.pingPong:
                (from, to) = (to, from);
                elapsed = 0;
                break;
            case LoopType.loop:
                elapsed = 0;
                break;
            default:
                gameObject.components.Remove(this);
                if (args["oncomplete"] is string method)
                    (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
                break;
        }
    }

    void Axis(ref float value, float start, float end, string axis, float t)
    {
        if (args.ContainsKey(axis))
            value = start * (1 - t) + end * t;
    }
}
