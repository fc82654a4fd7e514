/*
 * Runs delayed work on Unity coroutines hosted by one scene component: a callback after a time
 * delay or after some end-of-frame waits, a Lua callback after an async scene load, and a
 * rectangle screenshot saved as PNG. Callers reach it through Ins, which finds the component in
 * the scene on first use. A non-positive delay or frame count runs the callback at once instead.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using XLua;

//协程处理类
public class CoroutineMgr : MonoBehaviour
{
    private static CoroutineMgr _ins;

    public static CoroutineMgr Ins
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so the
            // lookup repeats then; with no CoroutineMgr in the scene, Ins returns null.
            if (_ins == null)
            {
                _ins = FindObjectOfType<CoroutineMgr>();
            }
            return _ins;
        }
    }
    //执行固定时间后的方法
    public void RunCoroutine(double time, UnityAction func)
    {
        if (time > 0)
        {
            StartCoroutine(CoroutineEnumerator(time, func));
        }
        else
        {
            Debug.LogWarningFormat("固定时间后的协程 传入时间[{0}]有误 直接执行方法", time);
            // A zero or negative delay calls func synchronously, before RunCoroutine returns.
            func();
        }
    }
    private IEnumerator CoroutineEnumerator(double time, UnityAction func)
    {
        //等待对应时间
        yield return new WaitForSeconds((float)time);
        func();
    }

    //在固定帧数结束后执行方法
    public void RunCoroutineAtEndOfMoreFrame(int frames, UnityAction func)
    {
        if (frames > 0)
        {
            StartCoroutine(CoroutineEnumeratorAtEndOfFrame(frames, func));
        }
        else
        {
            Debug.LogWarningFormat("数帧结束的协程 传入次数[{0}]有误 直接执行方法", frames);
            func();
        }
    }

    //在一帧结束执行方法
    public void RunCoroutineAtEndOfTheFrame(UnityAction func)
    {
        RunCoroutineAtEndOfMoreFrame(1, func);
    }

    private IEnumerator CoroutineEnumeratorAtEndOfFrame(int frames, UnityAction func)
    {
        // Each pass waits for one end of frame, so frames = 5 (as Restart uses) runs func after
        // the fifth frame's rendering.
        for (int frame = 0; frame < frames; frame++)
        {
            yield return new WaitForEndOfFrame();
        }
        func();
    }

    //开启切换场景协程
    public void StartSceneCoroutine(string sceneName, LuaFunction function)
    {
        StartCoroutine(LoadScene(sceneName, function));
    }

    //加载场景协程
    private IEnumerator LoadScene(string sceneName, LuaFunction function)
    {
        yield return SceneManager.LoadSceneAsync(sceneName);
        function.Call();
    }
    //截图协程
    public void StartScreenShotCoroutine(Rect rect, string filePath)
    {
        StartCoroutine(CaptureScreenShot(rect, filePath));
    }

    private IEnumerator CaptureScreenShot(Rect rect, string filePath)
    {
        // ReadPixels copies from the current render target, so waiting until rendering finishes
        // captures the completed frame.
        yield return new WaitForEndOfFrame();

        // The width and height are truncated to int; the texture is destroyed once encoded.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        byte[] screenShotBytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        File.WriteAllBytes(filePath, screenShotBytes);
    }
}
