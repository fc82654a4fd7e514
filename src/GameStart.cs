/*
 * Start and RestartGame share one start sequence. The restart destroys the Lua environment before
 * rerunning it, and the GetComponent check keeps a second run from adding another DevSupport.
 */
using UnityEngine;

//游戏启动入口 挂在GAME_SYSTEM_ONLY上
public class GameStart : MonoBehaviour
{
    void Start()
    {
        StartGame();
    }

    //读取配置 调试版加上DevSupport 运行lua入口
    void StartGame()
    {
        GlobalDefine.LoadConfigIni();
        if (GlobalDefine.IS_DEBUG && gameObject.GetComponent<DevSupport>() == null)
        {
            gameObject.AddComponent<DevSupport>();
        }
        LuaHelper.DoFile("Main");
    }

    //重启游戏 销毁lua环境后重新启动
    public void RestartGame()
    {
        LuaHelper.DestroyLuaEnv();
        StartGame();
    }
}
