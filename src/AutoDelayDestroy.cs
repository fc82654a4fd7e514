/*
 * Destroys its own GameObject from Start: at once when waitTime is exactly zero, otherwise in a
 * callback handed to CoroutineMgr with waitTime.
 */
using UnityEngine;

public class AutoDelayDestroy : MonoBehaviour
{
    public float waitTime;

    void Start()
    {
        if (waitTime == 0)
        {
            Destroy(gameObject);
            return;
        }

        CoroutineMgr.Ins.RunCoroutine(waitTime, delegate
        {
            // 物体已被别处销毁时不再处理
            if (this != null)
            {
                Destroy(gameObject);
            }
        });
    }
}
