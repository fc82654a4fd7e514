// Stand-in for the Unity engine, not a rebuild: the frame loop, coroutines and time. The host (the
// example or a test) calls RunFrame with a step of time, and ClearScene; nothing runs on a thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool beforeEndOfFrame;

        // 运行一帧: Start Update 协程 帧末协程 销毁
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.timeAsDouble += deltaTime;
            beforeEndOfFrame = true;
            SceneManager.Advance();
            MonoBehaviour[] behaviours = objects.ToArray().SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour mb in behaviours.Where(mb => !mb.isStarted))
            {
                if (mb != null && mb.isEnabled)
                {
                    mb.isStarted = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.Where(mb => mb.isStarted))
            {
                if (mb != null && mb.isEnabled)
                {
                    Call(mb, "Update");
                }
            }
            Resume(false);
            beforeEndOfFrame = false;
            Resume(true);
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object obj in list)
                {
                    DestroyNow(obj);
                }
            }
        }

        // 清空场景
        public static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            toDestroy.Clear();
            coroutines.Clear();
            SceneManager.loading.Clear();
        }

        internal static void Enable(Component comp, bool isEnable)
        {
            if (!(comp is MonoBehaviour mb))
            {
                return;
            }
            if (isEnable && !mb.isAwake)
            {
                mb.isAwake = true;
                Call(mb, "Awake");
            }
            if (mb.isEnabled != isEnable)
            {
                mb.isEnabled = isEnable;
                Call(mb, isEnable ? "OnEnable" : "OnDisable");
            }
        }

        // 激活状态变化传给自身及仍自激活的子节点
        internal static void Propagate(GameObject go, bool isActive)
        {
            foreach (Component comp in go.components.ToArray())
            {
                Enable(comp, isActive);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Propagate(child.gameObject, isActive);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component comp in go.components.ToArray())
                {
                    DestroyComponent(comp);
                }
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
        }

        static void DestroyComponent(Component comp)
        {
            if (comp is MonoBehaviour mb && mb.isAwake)
            {
                Enable(mb, false);
                Call(mb, "OnDestroy");
            }
            comp.destroyed = true;
        }

        // 调用脚本的生命周期方法 异常只记日志
        static void Call(MonoBehaviour mb, string method)
        {
            for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(mb, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine runs to its first yield at once, as in Unity, but it also starts when
            // the owner's object is inactive, where Unity refuses to start it.
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            bool isGoing;
            try
            {
                isGoing = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                isGoing = false;
            }
            if (!isGoing)
            {
                coroutines.Remove(c);
                return;
            }
            object wait = c.routine.Current;
            c.atEndOfFrame = wait is WaitForEndOfFrame;
            c.readyFrame = c.atEndOfFrame && beforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            // Waits use plain host time, as there is no timeScale here; in Unity, WaitForSeconds
            // follows Time.timeScale.
            c.resumeAt = wait is WaitForSeconds seconds ? Time.timeAsDouble + seconds.seconds : 0;
            c.operation = wait as AsyncOperation;
            if (!coroutines.Contains(c))
            {
                coroutines.Add(c);
            }
        }

        static void Resume(bool atEndOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Only destruction of the owner ends a coroutine. Deactivating its GameObject does
                // not stop it here, while in Unity it does.
                if (c.owner == null)
                {
                    coroutines.Remove(c);
                }
                else if (c.atEndOfFrame == atEndOfFrame && Time.frameCount >= c.readyFrame
                    && Time.timeAsDouble + 1e-6 >= c.resumeAt && (c.operation == null || c.operation.isDone))
                {
                    Step(c);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool atEndOfFrame;
        internal int readyFrame;
        internal double resumeAt;
        internal AsyncOperation operation;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        internal string sceneName;
        internal int startFrame;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        internal static double timeAsDouble;

        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
