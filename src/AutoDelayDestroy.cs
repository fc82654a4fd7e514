using UnityEngine;

/// <summary>
/// Destroys its own GameObject after waitTime seconds, counted from Start.
/// </summary>
public class AutoDelayDestroy : MonoBehaviour
{
    public float waitTime;

    void Start()
    {
        if (waitTime == 0)
        {
            Destroy(gameObject);
        }

        // The delay runs on CoroutineMgr rather than on this object.
        CoroutineMgr.Ins.RunCoroutine(waitTime, delegate
        {
            Destroy(gameObject);
        });
    }
}
