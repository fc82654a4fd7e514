/*
 * Checks LuaHelper's Lua environment, the event handler components and ChangeScene through what
 * reaches the log, where the stub's print gives one Log line with its values joined by tabs. The
 * constructor destroys the shared environment so each test starts without the globals of the one
 * before.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;
using Xunit;

public class LuaTests : SceneTest
{
    public LuaTests()
    {
        LuaHelper.DestroyLuaEnv();
    }

    static LuaFunction Function(string code)
    {
        // A LuaEnv of its own, apart from LuaHelper's, that defines a global f with the given body
        // and hands it back as a LuaFunction.
        LuaEnv env = new LuaEnv();
        env.DoString("function f() " + code + " end");
        return env.Global.Get<LuaFunction>("f");
    }

    [Fact]
    public void DoFile_runs_a_packaged_or_disk_script_once()
    {
        string path = Path.Combine(Root, "disk.lua");
        File.WriteAllText(path, "print('disk ran')");
        // Counter, a packaged script, is asked for twice but runs once; with false the path is
        // read from disk, and a missing name logs an error naming Lua/Nowhere.lua.
        LuaHelper.DoFile("Counter");
        LuaHelper.DoFile("Counter");
        LuaHelper.DoFile(path, false);
        LuaHelper.DoFile("Nowhere");
        Assert.Equal(1, Count("counter ran"));
        Assert.Equal(1, Count("disk ran"));
        Assert.Contains("Error: 不存在这个文件 luaPath = Lua/Nowhere.lua", log);
    }

    [Fact]
    public void DoString_runs_Lua_and_raises_its_errors()
    {
        LuaHelper.DoString("print(1 + 2, nil)");
        Assert.Contains("Log: 3\tnil", log);
        // Lua's error comes back to C# as an exception rather than as a log line.
        Assert.ThrowsAny<Exception>(() => LuaHelper.DoString("error('boom')"));
    }

    [Fact]
    public void FireEvent_calls_the_Lua_global_when_there_is_one()
    {
        // Before FireEvent is defined in Lua this call logs no line.
        LuaHelper.FireEvent("a", 2);
        LuaHelper.DoString("function FireEvent(a, b) print('event', a, b) end");
        LuaHelper.FireEvent("a", 2);
        Assert.Equal(new[] { "Log: event\ta\t2" }, log);
    }

    [Fact]
    public void DestroyLuaEnv_starts_a_fresh_environment()
    {
        LuaHelper.DoString("marker = 1");
        LuaHelper.DestroyLuaEnv();
        LuaHelper.DoString("print(marker)");
        Assert.Contains("Log: nil", log);
    }

    [Fact]
    public void PrintLuaDebugRegistry_lists_the_functions_that_CSharp_holds()
    {
        LuaHelper.PrintLuaDebugRegistry();
        Assert.Empty(log);
        LuaHelper.DoString("function FireEvent(name)\n print(name)\nend");
        LuaHelper.FireEvent("x");
        // After FireEvent has been called from C#, the listing holds one entry, shown as Lua's
        // source and first line for a function from the string chunk named chunk.
        LuaHelper.PrintLuaDebugRegistry();
        Assert.Equal(new[] { "Log: x", "Log: [string \"chunk\"]:1" }, log);
    }

    [Fact]
    public void Handler_helpers_forward_each_event_to_Lua()
    {
        LuaFunction f = Function("print('handled')");
        GameObject go = new GameObject("Target");
        var cases = new (Action<GameObject, LuaFunction> add, Type type, Action<Component> fire)[]
        {
            (GameObjectHelper.AddBeginDragHandler, typeof(EventBeginDragHandler), c => ((IBeginDragHandler)c).OnBeginDrag(null)),
            (GameObjectHelper.AddDragHandler, typeof(EventDragHandler), c => ((IDragHandler)c).OnDrag(null)),
            (GameObjectHelper.AddEndDragHandler, typeof(EventEndDragHandler), c => ((IEndDragHandler)c).OnEndDrag(null)),
            (GameObjectHelper.AddPointerClickHandler, typeof(EventPointerClickHandler), c => ((IPointerClickHandler)c).OnPointerClick(null)),
            (GameObjectHelper.AddPointerDownHandler, typeof(EventPointerDownHandler), c => ((IPointerDownHandler)c).OnPointerDown(null)),
            (GameObjectHelper.AddPointerUpHandler, typeof(EventPointerUpHandler), c => ((IPointerUpHandler)c).OnPointerUp(null)),
            (GameObjectHelper.AddPointerEnterHandler, typeof(EventPointerEnterHandler), c => ((IPointerEnterHandler)c).OnPointerEnter(null)),
            (GameObjectHelper.AddPointerExitHandler, typeof(EventPointerExitHandler), c => ((IPointerExitHandler)c).OnPointerExit(null)),
        };
        foreach (var (add, type, fire) in cases)
        {
            add(go, f);
            add(go, f);
            // Called twice, each helper still leaves a single component of its type, and firing it
            // runs the Lua function once.
            Component handler = Assert.Single(go.GetComponents<Component>(), c => c.GetType() == type);
            fire(handler);
            Assert.Equal(1, Count("handled"));
            log.Clear();
            // A null object and a null function together log two errors.
            add(null, f);
            add(go, null);
            Assert.Equal(2, NewErrors());
        }
    }

    [Fact]
    public void ChangeScene_calls_back_once_the_scene_is_loaded()
    {
        new GameObject("GAME_SYSTEM_ONLY").AddComponent<CoroutineMgr>();
        // The scene is not switched and the callback not run until a frame has passed.
        SceneHelper.ChangeScene("Maze", Function("print('loaded')"));
        Assert.NotEqual("Maze", SceneHelper.GetCurSceneName());
        Assert.Empty(log);
        Frames(1);
        Assert.Equal("Maze", SceneHelper.GetCurSceneName());
        Assert.Contains("Log: loaded", log);
    }
}
