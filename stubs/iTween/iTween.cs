// Stand-in for the iTween plug-in: each call adds an iTween component to the object; after its delay and
// time (game time, or unscaled with "ignoretimescale") it sets the end value, sends "onupdate" with the
// end value typed like "to" (int or float), then "oncomplete" to "oncompletetarget" (default: the tweened
// object). Punch and shake tweens end where they started; "looptype" "loop" never ends. Stop() cancels all.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, "shake", args); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shake", args); }

    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
            Destroy(tween);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    float Number(string key, float defaultValue)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
    }

    void Update()
    {
        bool unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        // Nothing changes until delay plus time has passed, and then onupdate goes out once with
        // the end value, unlike iTween, which eases the value every frame and sends onupdate on
        // each one.
        if (elapsed < Number("delay", 0f) + Number("time", 1f))
            return;
        // Only "loop" repeats here, and "pingPong" ends after one pass like "none", unlike iTween,
        // where pingPong also runs until stopped.
        if ((string)args["looptype"] == "loop")
        {
            elapsed = Number("delay", 0f);
            return;
        }
        SetEnd();
        if (args.Contains("onupdate"))
            gameObject.SendMessage((string)args["onupdate"], args["to"]);
        if (args.Contains("oncomplete"))
        {
            GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"]);
        }
        Destroy(this);
    }

    void SetEnd()
    {
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        switch (kind)
        {
            case "move":
                if (local)
                    transform.localPosition = Replace(transform.localPosition);
                else
                    transform.position = Replace(transform.position);
                break;
            case "scale":
                transform.localScale = Replace(transform.localScale);
                break;
            case "rotate":
                if (local)
                    transform.localEulerAngles = Replace(transform.localEulerAngles);
                else
                    transform.eulerAngles = Replace(transform.eulerAngles);
                break;
        }
    }

    Vector3 Replace(Vector3 v)
    {
        return new Vector3(Number("x", v.x), Number("y", v.y), Number("z", v.z));
    }
}
