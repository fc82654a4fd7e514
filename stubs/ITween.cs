// Replacement for the tween library, which is not here: ValueTo, Pause, Resume and Stop as
// ITweenHelper calls them. A tween is a component on its object, moved on by the engine
// stand-in's frames; the change is linear and ends exactly at "to".
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ITween : MonoBehaviour
{
    Hashtable args;
    float elapsed;
    bool isPause;
    bool isStop;

    // 从from到to过渡 每帧调用onupdate 结束后调用oncomplete
    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<ITween>().args = args;
    }

    public static void Pause(GameObject target)
    {
        foreach (ITween tween in target.GetComponents<ITween>())
        {
            tween.isPause = true;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (ITween tween in target.GetComponents<ITween>())
        {
            tween.isPause = false;
        }
    }

    // 停止且不调用oncomplete
    public static void Stop(GameObject target)
    {
        foreach (ITween tween in target.GetComponents<ITween>())
        {
            tween.isStop = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (isPause || isStop)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float time = Convert.ToSingle(args["time"]);
        bool isEnd = elapsed >= time;
        object value = isEnd ? args["to"] : Lerp(args["from"], args["to"], elapsed / time);
        (args["onupdate"] as Action<object>)?.Invoke(value);
        if (isEnd)
        {
            isStop = true;
            Destroy(this);
            (args["oncomplete"] as UnityAction)?.Invoke();
            (args["oncomplete"] as Action)?.Invoke();
        }
    }

    static object Lerp(object from, object to, float t)
    {
        if (from is Vector3 fromPos)
        {
            return fromPos + ((Vector3)to - fromPos) * t;
        }
        return (float)from + ((float)to - (float)from) * t;
    }
}
