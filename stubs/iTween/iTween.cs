// Stand-in for the iTween plug-in, written from this project's calls alone. Hash makes the argument
// table; MoveTo moves an object, in local or world space, to "position" or to the axes given, over
// "time" seconds of game time, then sends "oncomplete" to it; FadeTo brings the alpha of its colour
// (its renderer's material, or its GUITexture) to a value. Each tween is a component of the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float elapsed, duration, fromAlpha, toAlpha;
    Vector3 from, to;
    bool fade, local;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.duration = Convert.ToSingle(args["time"]);
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.local ? target.transform.localPosition : target.transform.position;
        tween.to = args.ContainsKey("position") ? (Vector3)args["position"] : tween.from;
        if (args.ContainsKey("x")) tween.to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) tween.to.z = Convert.ToSingle(args["z"]);
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.fade = true;
        tween.duration = time;
        tween.fromAlpha = tween.Alpha;
        tween.toAlpha = alpha;
    }

    float Alpha
    {
        get
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            return meshRenderer ? meshRenderer.material.color.a : GetComponent<GUITexture>().color.a;
        }
        set
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer) meshRenderer.material.color.a = value;
            else GetComponent<GUITexture>().color.a = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
        if (fade)
            Alpha = Mathf.Lerp(fromAlpha, toAlpha, t);
        else if (local)
            transform.localPosition = from + (to - from) * t;
        else
            transform.position = from + (to - from) * t;
        if (t < 1f) return;
        Destroy(this);
        if (args != null && args.ContainsKey("oncomplete"))
            gameObject.SendMessage((string)args["oncomplete"]);
    }
}
