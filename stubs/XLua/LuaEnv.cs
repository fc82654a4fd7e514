// Replacement for XLua, which is not here: a Lua environment that hands its Lua work to the NLua
// package, with only the members that the game's scripts call. Lua's print goes to Debug.Log.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        readonly NLua.Lua lua = new NLua.Lua();
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaTable Global { get; }

        public LuaEnv()
        {
            lua.State.Encoding = Encoding.UTF8;
            Global = new LuaTable(lua);
            lua.RegisterFunction("__log", typeof(UnityEngine.Debug).GetMethod("Log"));
            lua.RegisterFunction("__searcher", this, GetType().GetMethod("Search", BindingFlags.Instance | BindingFlags.NonPublic));
            lua.DoString("local log = __log " +
                "print = function(...) " +
                "    local t = table.pack(...) " +
                "    for i = 1, t.n do t[i] = tostring(t[i]) end " +
                "    log(table.concat(t, '\\t')) " +
                "end " +
                "table.insert(package.searchers, 2, __searcher) " +
                "__log, __searcher = nil, nil", "LuaEnv");
        }

        // require先问自定义加载器 返回的字节就是代码块 null则问下一个
        NLua.LuaFunction Search(string name)
        {
            foreach (CustomLoader loader in loaders)
            {
                string filepath = name;
                byte[] chunk = loader(ref filepath);
                if (chunk != null)
                {
                    return lua.LoadString(chunk, "@" + filepath);
                }
            }
            return null;
        }

        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        /// <summary>
        /// Unlike XLua's DoString there is no env table argument, so every chunk runs in the global
        /// environment, and Lua errors surface as NLua exceptions rather than XLua's LuaException.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            return lua.DoString(chunk, chunkName);
        }

        public void Dispose()
        {
            lua.Dispose();
        }
    }

    public class LuaTable
    {
        readonly NLua.Lua lua;

        internal LuaTable(NLua.Lua lua)
        {
            this.lua = lua;
        }

        public T Get<T>(string key)
        {
            // NLua's indexer splits the key on dots and walks nested tables, while XLua's Get
            // reads the key literally.
            object value = lua[key];
            if (value == null)
            {
                return default(T);
            }
            if (typeof(T) == typeof(LuaFunction))
            {
                return (T)(object)new LuaFunction(lua, (NLua.LuaFunction)value);
            }
            return value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class LuaFunction : IDisposable
    {
        readonly NLua.Lua lua;
        readonly NLua.LuaFunction function;

        // 交给C#的函数在注册表里两头都记下 registry[ref] = f 和 registry[f] = ref
        internal LuaFunction(NLua.Lua lua, NLua.LuaFunction value)
        {
            this.lua = lua;
            lua.Push(value);
            value.Dispose();
            int reference = lua.State.Ref(KeraLua.LuaRegistry.Index);
            function = new NLua.LuaFunction(reference, lua);
            lua.Push(function);
            lua.State.PushInteger(reference);
            lua.State.RawSet(KeraLua.LuaRegistry.Index);
        }

        public object[] Call(params object[] args)
        {
            return function.Call(args);
        }

        // 两头的记录一起去掉
        public void Dispose()
        {
            lua.Push(function);
            lua.State.PushNil();
            lua.State.RawSet(KeraLua.LuaRegistry.Index);
            function.Dispose();
        }
    }
}
