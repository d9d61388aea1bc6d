// Stand-in for the iTween tweening library: MoveTo, ScaleTo and FadeTo run linearly on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    float elapsed;
    bool running;
    Vector3 from;
    Renderer[] renderers;
    float[] fromAlpha;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    float Get(string key, float value)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
    }

    bool IsLocal()
    {
        return args.Contains("islocal") && (bool)args["islocal"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0);
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            foreach (iTween other in gameObject.GetComponents<iTween>())
            {
                if (other != this && other.running && other.kind == kind)
                {
                    other.enabled = false;
                    Destroy(other);
                }
            }
            if (kind == "move") from = IsLocal() ? transform.localPosition : transform.position;
            else if (kind == "scale") from = transform.localScale;
            else
            {
                renderers = gameObject.GetComponentsInChildren<Renderer>();
                fromAlpha = new float[renderers.Length];
                for (int i = 0; i < renderers.Length; i++) fromAlpha[i] = renderers[i].color.a;
            }
        }
        float time = Get("time", 1);
        // Progress here is linear; iTween eases with easeOutExpo by default, and any easetype
        // given is ignored in this stub.
        float t = Math.Min(1f, (elapsed - delay) / time);
        if (kind == "fade")
        {
            for (int i = 0; i < renderers.Length; i++)
                renderers[i].color.a = fromAlpha[i] + (Get("alpha", fromAlpha[i]) - fromAlpha[i]) * t;
        }
        else
        {
            Vector3 v = new Vector3(from.x + (Get("x", from.x) - from.x) * t,
                from.y + (Get("y", from.y) - from.y) * t,
                from.z + (Get("z", from.z) - from.z) * t);
            if (kind == "scale") transform.localScale = v;
            else if (IsLocal()) transform.localPosition = v;
            else transform.position = v;
        }
        if (t < 1) return;
        // iTween sends oncomplete to the tweened object when oncompletetarget is missing; this
        // stub requires that key and drops oncompleteparams.
        if (args.Contains("oncomplete")) ((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
        Destroy(this);
    }
}
