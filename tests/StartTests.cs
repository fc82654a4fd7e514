/*
 * Checks start-up, restart, Config.ini reading and the kept log list. Each test begins with a
 * fresh Lua environment and no external Config.ini, which WriteExternal writes or deletes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    static readonly string ExternalIni = Path.Combine(Root, "ExternalData", "Config.ini");

    public StartTests()
    {
        LuaHelper.DestroyLuaEnv();
        WriteExternal(null);
    }

    static void WriteExternal(string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ExternalIni));
        // The delete runs first so null leaves no file at all; File.Delete does not throw when the
        // file is missing.
        File.Delete(ExternalIni);
        if (text != null)
        {
            File.WriteAllText(ExternalIni, text);
        }
    }

    [Fact]
    public void Start_runs_the_Lua_entry_and_keeps_the_log_only_in_debug()
    {
        WriteExternal("DEBUG=TRUE\n");
        Program.BuildStartScene();
        Frames(1);
        Debug.LogWarning("later");
        Assert.Equal(new[] { "Lua脚本已启动", "later" }, GameSystemHelper.GetLogInfoList().Select(info => info.condition));
        Assert.Equal(LogType.Warning, GameSystemHelper.GetLogInfoList()[1].type);

        WriteExternal(null);
        EngineHost.ClearScene();
        LuaHelper.DestroyLuaEnv();
        Program.BuildStartScene();
        Frames(1);
        // The second start shares the test's log, so the count is 2, yet without DEBUG the kept
        // list is null.
        Assert.Equal(2, Count("Log: Lua脚本已启动"));
        Assert.Null(GameSystemHelper.GetLogInfoList());
    }

    [Fact]
    public void Restart_starts_a_new_Lua_environment_five_frames_later()
    {
        Program.BuildStartScene();
        Frames(1);
        LuaHelper.DoString("marker = 1");
        GameSystemHelper.Restart();
        // After four frames the entry has not run again; the fifth starts it, and the old global
        // marker is gone.
        Frames(4);
        Assert.Equal(1, Count("Lua脚本已启动"));
        Frames(1);
        Assert.Equal(2, Count("Lua脚本已启动"));
        LuaHelper.DoString("print(marker)");
        Assert.Contains("Log: nil", log);
    }

    [Fact]
    public void LoadConfigIni_prefers_the_external_file_and_reads_only_TRUE()
    {
        string dataPath = Application.dataPath;
        WriteExternal("DEBUG=TRUE");
        GlobalDefine.LoadConfigIni();
        Assert.True(GlobalDefine.IS_DEBUG);
        // Only the exact text TRUE counts; true sets IS_DEBUG back to false.
        WriteExternal("DEBUG=true");
        GlobalDefine.LoadConfigIni();
        Assert.False(GlobalDefine.IS_DEBUG);
        WriteExternal("DEBUG=TRUE");
        GlobalDefine.LoadConfigIni();
        WriteExternal(null);
        // With no external file and dataPath on a missing folder, a load still resets IS_DEBUG to
        // false from the TRUE before it.
        Application.dataPath = Path.Combine(Root, "NoData");
        GlobalDefine.LoadConfigIni();
        Application.dataPath = dataPath;
        Assert.False(GlobalDefine.IS_DEBUG);
    }

    [Fact]
    public void Log_list_clears_and_is_null_without_DevSupport()
    {
        Assert.Null(GameSystemHelper.GetLogInfoList());
        // Neither a missing system object nor one without DevSupport gives a list; once DevSupport
        // is added, Debug.Log lines are kept.
        GameObject system = new GameObject("GAME_SYSTEM_ONLY");
        Assert.Null(GameSystemHelper.GetLogInfoList());
        system.AddComponent<DevSupport>();
        Debug.Log("kept");
        Assert.Single(GameSystemHelper.GetLogInfoList());
        GameSystemHelper.ClearLogInfoList();
        Assert.Empty(GameSystemHelper.GetLogInfoList());
    }
}
