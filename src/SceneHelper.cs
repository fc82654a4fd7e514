/*
 * Thin static wrappers over Unity scene management; ChangeScene hands loading to CoroutineMgr so
 * the Lua callback runs after the async load finishes.
 */
using UnityEngine.SceneManagement;
using XLua;

//场景相关帮助类
public class SceneHelper
{
    //切换场景
    public static void ChangeScene(string sceneName, LuaFunction function)
    {
        CoroutineMgr.Ins.StartSceneCoroutine(sceneName, function);
    }

    public static Scene GetCurScene()
    {
        return SceneManager.GetActiveScene();
    }

    public static string GetCurSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
