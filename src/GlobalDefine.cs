/*
 * Holds fixed game constants and two flags, IS_DEBUG and IS_OUTLOG, which LoadConfigIni resets
 * before reading IS_DEBUG from a Config.ini text.
 */
using System.IO;
using UnityEngine;

public class GlobalDefine
{
    public static readonly string GAME_NAME = "ProjMaze";

    //测试版本设置
    public static bool IS_DEBUG { get; private set; } = false;
    public static bool IS_OUTLOG { get; private set; } = false;

    //Unity分辨率
    public static readonly int SCREEN_WIDTH = 1280;
    public static readonly int SCREEN_HEIGHT = 720;
    /// <summary>
    /// The float cast keeps the fraction: 1280/720 gives about 1.778 instead of integer 1.
    /// </summary>
    public static readonly float SCREEN_ASPECT_RATIO = (float)SCREEN_WIDTH / SCREEN_HEIGHT;
    //游戏统一时区，东八区
    public const int LOCAL_TIME_ZONE = 8;

    /// <summary>
    /// 加载config.ini
    /// </summary>
    public static void LoadConfigIni()
    {
        IS_DEBUG = false;
        IS_OUTLOG = false;

        // A Config.ini in ExternalData next to the data folder takes precedence over the one
        // loaded through ResourceMgr.
        string iniPath = Application.dataPath + "/../ExternalData/Config.ini";
        string iniText;

        if (File.Exists(iniPath))
        {
            StreamReader reader = new StreamReader(iniPath);
            iniText = reader.ReadToEnd();
            reader.Close();
        }
        else
        {
            iniText = ResourceMgr.Ins.LoadTextAsset("Config.ini", true)?.ToString();
        }

        if (iniText != null)
        {
            // Every line containing DEBUG sets the flag, so the last such line wins; TRUE must be
            // upper case, and a trailing \r from CRLF text does not affect Contains.
            string[] iniArr = iniText.Split('\n');

            foreach (string line in iniArr)
            {
                if (line.Contains("DEBUG"))
                {
                    IS_DEBUG = line.Contains("TRUE");
                }
            }
        }
    }
}
