// Stand-in for the iTween plug-in, written from how GameManagers calls it: each tween is a component on
// its target that moves a value or a position frame by frame through the engine stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack
    }

    public enum LoopType
    {
        none,
        pingPong
    }

    private Hashtable args;
    private bool moving, begun;
    private float elapsed;
    private Vector3 start;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Calls onupdate on onupdatetarget each frame with the eased value between from and to.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    /// <summary>
    /// Moves the target from where it is when the tween begins to position.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    private static void Launch(GameObject target, Hashtable args, bool moving)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.moving = moving;
    }

    private float Number(string key)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < Number("delay"))
        {
            return;
        }
        if (!begun)
        {
            begun = true;
            start = transform.position;
        }
        float t = Number("time") > 0 ? (elapsed - Number("delay")) / Number("time") : 1;
        bool pingPong = args["looptype"] is LoopType.pingPong;
        float done = pingPong ? 1 - Math.Abs(t % 2 - 1) : Math.Min(t, 1);
        // easeInBack pulls back a little before it goes, as t * t * ((s + 1) * t - s) with s = 1.70158.
        float eased = args["easetype"] is EaseType.easeInBack ? done * done * (2.70158f * done - 1.70158f) : done;
        if (moving)
        {
            transform.position = start + ((Vector3)args["position"] - start) * eased;
        }
        else
        {
            (args["onupdatetarget"] as GameObject ?? gameObject).SendMessage((string)args["onupdate"], Number("from") + (Number("to") - Number("from")) * eased);
        }
        if (!pingPong && t >= 1)
        {
            Destroy(this);
            if (args.ContainsKey("oncomplete"))
            {
                (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"]);
            }
        }
    }
}
