// Stand-in for iTween, written from this game's calls: scale and fade tweens over the engine's
// time, eased as easeType names, then the oncomplete message with its params to its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable args;
    private Vector3 from, to;
    private bool fade;
    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        Launch(target, args, target.transform.localScale, end, false);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, target.transform.localScale, (Vector3)args["scale"], false);
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Renderer renderer = target.GetComponent<Renderer>();
        float alpha = renderer == null ? 1 : renderer.material.color.a;
        Launch(target, args, new Vector3(alpha, 0), new Vector3(Convert.ToSingle(args["alpha"]), 0), true);
    }

    private static void Launch(GameObject target, Hashtable args, Vector3 from, Vector3 to, bool fade)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = from;
        tween.to = to;
        tween.fade = fade;
    }

    private float Get(string key)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        // A missing "time" counts as 0 in this stub, so the tween jumps to its end on the first
        // frame; iTween itself defaults to one second.
        float time = Get("time"), progress = Mathf.Clamp01(time <= 0 ? 1 : (elapsed - Get("delay")) / time);
        Vector3 value = progress >= 1 ? to : from + (to - from) * Ease(args["easeType"] as string, progress);
        Renderer renderer = GetComponent<Renderer>();
        if (!fade) transform.localScale = value;
        else if (renderer != null) renderer.material.color.a = value.x;
        if (progress < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string message)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message, args["oncompleteparams"]);
    }

    private static float Ease(string type, float p)
    {
        const float s = 1.70158f;
        if (type == "easeInBack") return p * p * ((s + 1) * p - s);
        if (type == "easeOutBack") return (p - 1) * (p - 1) * ((s + 1) * (p - 1) + s) + 1;
        // Any other easeType, or none, is linear in this stub, while iTween has many more curves
        // and defaults to easeOutExpo.
        return p;
    }
}
