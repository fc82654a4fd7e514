/*
 * Runs the game without a rendering engine. It finds the folder holding src/Resources, sets the
 * engine paths from it, builds the start scene, and then steps a fixed number of frames of 1/60 s
 * each.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

//引擎在启动时做的事: 设置路径 搭建启动场景 按帧运行
public class Program
{
    public static void Main(string[] args)
    {
        // The default of 180 frames at 1/60 s each is three simulated seconds.
        int frames = args.Length > 0 ? int.Parse(args[0]) : 180;
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "src", "Resources")))
        {
            // TrimEnd removes a trailing '/', since GetDirectoryName of "a/b/" returns "a/b" and
            // the walk would not move up.
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        }
        Application.dataPath = Path.Combine(root, "src");
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GlobalDefine.GAME_NAME);
        BuildStartScene();
        for (int i = 0; i < frames; i++)
        {
            EngineHost.RunFrame(1 / 60f);
        }
    }

    //启动场景: GAME_SYSTEM_ONLY 与界面根节点 界面字段在Awake前设好
    public static void BuildStartScene()
    {
        GameObject system = new GameObject("GAME_SYSTEM_ONLY");
        system.AddComponent<CoroutineMgr>();
        system.AddComponent<GameStart>();

        GameObject ui = new GameObject("UIMainRoot", typeof(RectTransform));
        ui.SetActive(false);
        UIMainRoot mainRoot = ui.AddComponent<UIMainRoot>();
        mainRoot.uiRoot = new GameObject("uiRoot", typeof(RectTransform));
        mainRoot.uiRoot.transform.SetParent(ui.transform, false);
        mainRoot.uiCanvas = ui.AddComponent<Canvas>();
        mainRoot.scaler = ui.AddComponent<CanvasScaler>();
        mainRoot.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        ui.SetActive(true);
    }
}
