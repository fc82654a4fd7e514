/*
 * Keeps one lazily created xLua environment with a custom loader and runs Lua through it. DoFile
 * turns a path into a require statement, and the loader resolves that name to a file on disk or
 * else a Resources text asset. FireEvent forwards arguments to the Lua global FireEvent, and
 * DestroyLuaEnv releases that cached function before the environment it came from.
 */
using XLua;
using System.IO;
using System.Text;
using UnityEngine;

//Lua相关帮助类
public class LuaHelper
{
    static readonly string fileRootPath = "";
    static LuaFunction fireEvent;
    static LuaEnv luaEnv;
    //得到luaEnv
    static LuaEnv GetLuaEnv()
    {
        if (luaEnv == null)
        {
            luaEnv = new LuaEnv();
            luaEnv.AddLoader(CustomLoader);
        }
        return luaEnv;
    }
    //自定义加载器 重写加载方式 可以更改加载任意路径下的文件
    static byte[] CustomLoader(ref string filePath)
    {
        byte[] bs = null;

        // The name gets .lua before both lookups, so require "Lua/Main" reads Lua/Main.lua; ref
        // hands the changed name back to the caller.
        if (!filePath.EndsWith(".lua"))
        {
            filePath = filePath + ".lua";
        }
        string frp = string.Format("{0}{1}", fileRootPath, filePath);
        string str = null;
        if (File.Exists(frp))
        {
            str = File.ReadAllText(frp);
        }
        else
        {
            // isSilence true leaves the single log below to report a miss; the null-conditional
            // turns a missing asset into null.
            str = ResourceMgr.Ins.LoadTextAsset(filePath, true)?.ToString();
        }

        if (null != str)
        {
            bs = Encoding.UTF8.GetBytes(str);
        }
        else
        {
            Debug.LogError("不存在这个文件 luaPath = " + filePath);
            bs = new byte[] { };
        }

        return bs;
    }
    //密封lua文件 规定调用方式
    public static void DoFile(string luaPath, bool isInLua = true)
    {
        if (isInLua)
        {
            // Lua/ is prefixed for scripts shipped with the game; since require caches modules by
            // name, repeating the same path in one environment does not rerun the file.
            DoString("require \"Lua/" + luaPath + "\"");
        }
        else
        {
            DoString("require \"" + luaPath + "\"");
        }
    }
    //执行lua语句
    public static void DoString(string str)
    {
        GetLuaEnv().DoString(str, "chunk");
    }
    //销毁lua管理器
    public static void DestroyLuaEnv()
    {
        if (fireEvent != null)
        {
            fireEvent.Dispose();
            fireEvent = null;
        }

        if (luaEnv != null)
        {
            luaEnv.Dispose();
            luaEnv = null;
        }
    }
    //调用lua事件接口
    public static void FireEvent(params object[] args)
    {
        if (fireEvent == null)
        {
            // The lookup is cached; if the global is not defined yet, the field stays null and is
            // retried next call.
            fireEvent = GetLuaEnv().Global.Get<LuaFunction>("FireEvent");
        }

        if (fireEvent != null)
        {
            fireEvent.Call(args);
        }
    }
    //打印调试lua的值和名
    public static void PrintLuaDebugRegistry()
    {
        DoString("local registry = debug.getregistry() " +
            "for k, v in pairs(registry) do " +
            "    if type(k) == 'number' and type(v) == 'function' and registry[v] == k then " +
            "        local info = debug.getinfo(v) " +
            "        print(string.format('%s:%d', info.short_src, info.linedefined)) " +
            "    end " +
            "end ");
    }
}
