// Stand-in of the iTween tweening library (outside code, not the library): MoveTo along y over a time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float fromY, toY, duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the object's y to args["y"] over args["time"] seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.fromY = target.transform.position.y;
        tween.toY = Convert.ToSingle(args["y"]);
        tween.duration = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 p = transform.position;
        p.y = elapsed >= duration ? toY : fromY + (toY - fromY) * elapsed / duration;
        transform.position = p;
        if (elapsed >= duration) Destroy(this);
    }
}
