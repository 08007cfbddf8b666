// Replacement for iTween (outside plug-in, not served by any registry): iTween.MoveTo.
// MoveTo adds a component that moves the object's world position to args["position"] over
// args["time"] seconds (1 by default), then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 mFrom;
    Vector3 mTo;
    float mTime = 1f;
    float mElapsed;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mFrom = target.transform.position;
        tween.mTo = (Vector3)args["position"];
        if (args.ContainsKey("time")) tween.mTime = System.Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp(mElapsed / mTime, 0f, 1f) : 1f;
        transform.position = mFrom * (1f - t) + mTo * t;
        if (t >= 1f) Destroy(this);
    }
}
