/*
 * Sets up the base every test class derives from: the static constructor points Application's data
 * folders below the test output folder, and each test instance clears the scene, resets a 1280 x
 * 720 screen and the mouse, and logs every message as its type, a colon and the text until Dispose
 * unhooks it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 测试共用一个场景和一个lua环境: 逐个运行 每个从清空的场景开始 并记下日志
public abstract class SceneTest : IDisposable
{
    protected static readonly string Root = AppContext.BaseDirectory;
    protected readonly List<string> log = new List<string>();

    static SceneTest()
    {
        Application.dataPath = Path.Combine(Root, "Data");
        Application.persistentDataPath = Path.Combine(Root, "Persistent");
    }

    protected SceneTest()
    {
        EngineHost.ClearScene();
        Screen.SetResolution(1280, 720, false);
        Input.mousePosition = new Vector3(0, 0, 0);
        // Application.logMessageReceived is static, so without the removal in Dispose each
        // finished test's list would go on collecting.
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        log.Add(type + ": " + condition);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }

    /// <summary>
    /// Frames(2) with the default step covers 0.5 s of game time.
    /// </summary>
    protected static void Frames(int count, float step = 0.25f)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.RunFrame(step);
        }
    }

    protected int Count(string text)
    {
        return log.Count(line => line.Contains(text));
    }

    // 每次调用都清掉日志 数出新记下的错误
    protected int NewErrors()
    {
        int count = log.Count(line => line.StartsWith("Error"));
        log.Clear();
        return count;
    }

    // 场景中的界面物体 默认挂在UIMainRoot的uiRoot下
    protected static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent ?? UIMainRoot.Ins.uiRoot.transform, false);
        return go;
    }
}
