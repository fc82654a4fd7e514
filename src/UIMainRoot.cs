/*
 * Lazily finds and caches the scene's UIMainRoot for Ins, and on Awake fits the CanvasScaler to
 * the 1280x720 reference resolution.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class UIMainRoot : MonoBehaviour
{
    private static UIMainRoot _ins;

    public GameObject uiRoot;           //面板根节点

    public Canvas uiCanvas;
    public Camera uiCamera;
    public CanvasScaler scaler;         //缩放适配比

    public static UIMainRoot Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<UIMainRoot>();
            }

            return _ins;
        }
    }

    void Awake()
    {
        FixCanvasSize();
    }

    //修改匹配宽高比
    public void FixCanvasSize()
    {
        if (scaler != null)
        {
            scaler.referenceResolution = new Vector2(GlobalDefine.SCREEN_WIDTH, GlobalDefine.SCREEN_HEIGHT);

            float screenAspectRatio = (float)Screen.width / Screen.height;
            // Screens wider than 1280:720 match height (1) and others match width (0): 2340x1080
            // is about 2.17, above 1.78, so it matches height; 1024x768 is 1.33, so it matches
            // width.
            scaler.matchWidthOrHeight = screenAspectRatio > GlobalDefine.SCREEN_ASPECT_RATIO ? 1 : 0;
        }
    }
}
