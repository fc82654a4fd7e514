/*
 * Static helpers for game-wide tasks: reaching GameStart and DevSupport on the GAME_SYSTEM_ONLY
 * object, UI scaling and coordinate conversion, and screenshots that go through CoroutineMgr. Maze
 * editor maps are stored as MazeMap{n}.lua plus MazeMap{n}.png under
 * persistentDataPath/MapData/MazeMap/. They are loaded back by running the .lua files through
 * LuaHelper.DoFile by full path. ITweenHelper wraps ITween with null checks and builds the from,
 * to, time, onupdate and oncomplete Hashtable that ITween.ValueTo consumes, where onupdate writes
 * each value onto a transform, Image or Slider.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//游戏系统相关帮助类
public class GameSystemHelper
{
    //重启游戏
    public static void Restart()
    {
        // The restart runs after five end-of-frame waits rather than immediately; if
        // GAME_SYSTEM_ONLY is missing by then, nothing happens.
        CoroutineMgr.Ins.RunCoroutineAtEndOfMoreFrame(5, delegate
            {
                GameObject obj = GameObject.Find("GAME_SYSTEM_ONLY");
                if (null != obj)
                {
                    obj.GetComponent<GameStart>().RestartGame();
                }
            });
    }
    //获得所有服务器日志列表
    public static List<LogSingleInfo> GetLogInfoList()
    {
        GameObject obj = GameObject.Find("GAME_SYSTEM_ONLY");
        if (null != obj)
        {
            DevSupport devSupport = obj.GetComponent<DevSupport>();
            if (null != devSupport)
            {
                return devSupport.GetLogInfoList();
            }
        }
        // Null means either the system object or its DevSupport component was not found, not an
        // empty log list.
        return null;
    }
    //清空所有服务器日志列表
    public static void ClearLogInfoList()
    {
        GameObject obj = GameObject.Find("GAME_SYSTEM_ONLY");
        if (null != obj)
        {
            DevSupport devSupport = obj.GetComponent<DevSupport>();
            if (null != devSupport)
            {
                devSupport.ClearLogInfoList();
            }
        }
    }
    //获得屏幕的倍缩
    public static float GetScreenRotia()
    {
        float screenRotiaX = Screen.width / (float)GlobalDefine.SCREEN_WIDTH;
        float screenRotiaY = Screen.height / (float)GlobalDefine.SCREEN_HEIGHT;
        // Takes the smaller axis ratio so content fits both ways; e.g. a 1920x1200 screen against
        // a 1280x720 reference gives 1.5 and 1.667, and 1.5 is returned.
        return screenRotiaX < screenRotiaY ? screenRotiaX : screenRotiaY;
    }
    //以全屏为模式截图
    public static void CaptureScreenShotByFull(string filePath)
    {
        ScreenCapture.CaptureScreenshot(filePath);
    }
    //以自定义范围截图
    public static void CaptureScreenShotByRect(GameObject go, string filePath)
    {
        if (null != go)
        {
            //计算范围矩阵
            Rect _rect = new Rect();
            RectTransform rectTransform = GameObjectHelper.GetRectTransformComponent(go);
            Vector3[] v = new Vector3[4];
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so v[0] is the
            // bottom-left corner, matching the bottom-left pixel origin ReadPixels uses.
            rectTransform.GetWorldCorners(v);
            //转换为屏幕正确的坐标
            Vector3 screenPoint = UIMainRoot.Ins.uiCamera.WorldToScreenPoint(v[0]);
            _rect.position = new Vector2(screenPoint.x, screenPoint.y);
            // sizeDelta is in reference UI units, so it is multiplied by the screen scale to get
            // pixels; the capture itself happens later, at the end of the frame, inside
            // CoroutineMgr.
            _rect.size = rectTransform.sizeDelta * GetScreenRotia();
            CoroutineMgr.Ins.StartScreenShotCoroutine(_rect, filePath);
        }
        else
        {
            Debug.LogWarning("截图失败 传入了空的GameObject");
        }
    }
    //把屏幕坐标计算为自身本地坐标
    public static Vector2 ScreenPointToLocalPoint(Vector2 screenPos, Transform parent)
    {
        Vector2 localPos;
        // The boolean result is not kept; localPos is returned in parent's local space, computed
        // with the UI camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parent as RectTransform, screenPos, UIMainRoot.Ins.uiCamera, out localPos);
        return localPos;
    }
    //地图编辑器地图数据存储的文件夹路径
    static readonly string mazeEditMapDataRootPath = Application.persistentDataPath + "/MapData/";
    //保存地图编辑器编辑好的地图数据
    public static void SaveMazeEditMapData(int index, string fileStr, GameObject screenShot)
    {
        if(!Directory.Exists(mazeEditMapDataRootPath))
        {
            Directory.CreateDirectory(mazeEditMapDataRootPath);
        }
        string mazeEditMapDataPath = mazeEditMapDataRootPath + "MazeMap/";
        if (!Directory.Exists(mazeEditMapDataPath))
        {
            Directory.CreateDirectory(mazeEditMapDataPath);
        }
        RectTransform rect = GameObjectHelper.GetRectTransformComponent(screenShot);
        // fileStr is a composite format string: {0} becomes the PNG path, {1} and {2} the
        // screenshot object's rect width and height, so the saved Lua text embeds the preview path
        // and size.
        fileStr = string.Format(fileStr, mazeEditMapDataPath + "MazeMap" + index + ".png", rect.rect.width, rect.rect.height);
        File.WriteAllText(mazeEditMapDataPath + "MazeMap" + index + ".lua", fileStr);
        // The .lua file is written at once but the PNG only at the end of the frame by the
        // coroutine, so briefly the map exists without its image.
        CaptureScreenShotByRect(screenShot, mazeEditMapDataPath + "MazeMap" + index + ".png");
    }
    //加载所有地图编辑器编辑好的地图数据
    public static void LoadMazeEditMapData()
    {
        if (!Directory.Exists(mazeEditMapDataRootPath))
        {
            return;
        }
        string mazeEditMapDataPath = mazeEditMapDataRootPath + "MazeMap/";
        if (!Directory.Exists(mazeEditMapDataPath))
        {
            return;
        }
        int index = 1;
        // Indices are read consecutively from 1 and loading stops at the first missing file; with
        // MazeMap1, MazeMap2 and MazeMap4 present, only the first two run.
        while (File.Exists(mazeEditMapDataPath + "MazeMap" + index + ".lua"))
        {
            // isInLua false makes DoFile require the absolute path itself, which CustomLoader then
            // finds on disk.
            LuaHelper.DoFile(mazeEditMapDataPath + "MazeMap" + index + ".lua", false);
            index++;
        }
    }
    //加载指定下标的地图编辑器编辑好的地图数据
    public static void LoadMazeEditMapDataByIndex(int index)
    {
        if (!Directory.Exists(mazeEditMapDataRootPath))
        {
            return;
        }
        string mazeEditMapDataPath = mazeEditMapDataRootPath + "MazeMap/";
        if (!Directory.Exists(mazeEditMapDataPath))
        {
            return;
        }
        if (File.Exists(mazeEditMapDataPath + "MazeMap" + index + ".lua"))
        {
            LuaHelper.DoFile(mazeEditMapDataPath + "MazeMap" + index + ".lua", false);
        }
    }
}
//动画相关帮助类
public class ITweenHelper
{
    //开启上一次停止的动画
    public static void Resume(GameObject go)
    {
        if (null != go)
        {
            ITween.Resume(go);
        }
        else
        {
            Debug.LogError("Resume 传入了空的GameObject");
        }
    }
    //暂停当前动画
    public static void Pause(GameObject go)
    {
        if (null != go)
        {
            ITween.Pause(go);
        }
        else
        {
            Debug.LogError("Pause 传入了空的GameObject");
        }
    }
    //停止当前动画
    public static void Stop(GameObject go)
    {
        if (null != go)
        {
            ITween.Stop(go);
        }
        else
        {
            Debug.LogError("Stop 传入了空的GameObject");
        }
    }
    //本地坐标过渡
    public static void LocalPositionTo(GameObject go, Vector3 toPos, float time, UnityAction callback = null)
    {
        if (null != go)
        {
            System.Action<System.Object> action = delegate (System.Object value) { go.transform.localPosition = (Vector3)value; };
            Hashtable ht = new Hashtable();
            // The start point is captured now, so the tween starts from the position at call time
            // even if the object moves before the first update.
            ht.Add("from", go.transform.localPosition);
            ht.Add("to", toPos);
            ht.Add("time", time);
            ht.Add("onupdate", action);
            if (null != callback)
            {
                ht.Add("oncomplete", callback);
            }
            ITween.ValueTo(go, ht);
        }
        else
        {
            Debug.LogError("Move 传入了空的GameObject");
        }
    }
    //透视图片过渡
    public static void ImageFillValue(GameObject go, float time, float from, float to, System.Action callback = null)
    {
        if (null != go)
        {
            System.Action<System.Object> action = delegate (System.Object value)
            {
                // The Image is looked up on every update, so if it is removed mid-tween the
                // remaining updates are skipped without error.
                Image temp = GameObjectHelper.GetImageComponent(go);
                if(null != temp)
                {
                    temp.fillAmount = (float)value;
                }
            };
            Hashtable ht = new Hashtable();
            ht.Add("from", from);
            ht.Add("to", to);
            ht.Add("time", time);
            ht.Add("onupdate", action);
            if (null != callback)
            {
                ht.Add("oncomplete", callback);
            }
            ITween.ValueTo(go, ht);
        }
        else
        {
            Debug.LogError("ImageFillValue 传入了空的GameObject");
        }
    }
    //滑动条数值过渡
    public static void SliderValueChange(GameObject go, float time, float from, float to, System.Action callback = null)
    {
        if (null != go)
        {
            System.Action<System.Object> action = delegate (System.Object value)
            {
                // As in ImageFillValue, the Slider is fetched each step and a missing one is
                // skipped; from and to are floats, so value unboxes as float.
                Slider temp = GameObjectHelper.GetSliderComponent(go);
                if (null != temp)
                {
                    temp.value = (float)value;
                }
            };
            Hashtable ht = new Hashtable();
            ht.Add("from", from);
            ht.Add("to", to);
            ht.Add("time", time);
            ht.Add("onupdate", action);
            if (null != callback)
            {
                ht.Add("oncomplete", callback);
            }
            ITween.ValueTo(go, ht);
        }
        else
        {
            Debug.LogError("SliderValueChange 传入了空的GameObject");
        }
    }
}
