/*
 * Thin, null-checked static wrappers around Unity scene and UI objects: finding children by name
 * or by component type, showing and hiding, destroying, sizing and rebuilding layouts, and reading
 * or writing Button, Text, Image, InputField, Slider, Canvas, Toggle, Tab, Joystick and pointer or
 * drag handler state. Nearly every setter first calls the matching Get…Component method, which
 * returns the component or null and logs an error, and then acts only on a non-null result,
 * logging again on failure, so one bad call usually produces two error lines. Methods that
 * register callbacks clear existing listeners first, so each target ends up with exactly one
 * registered delegate. ForceRebuildLayout is the one place that chains the search helpers: it uses
 * GetAllChildsByComponent, which relies on HasComponentByName to match base classes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Has no fields, so each method works only from its arguments and from the singletons it reaches
/// (UIMainRoot.Ins, ResourceMgr.Ins, CoroutineMgr.Ins).
/// </summary>
public class GameObjectHelper
{
    #region 获取GameObject

    /// <summary>
    /// 获取子物件
    /// </summary>
    /// <param name="trans">要获取的物体</param>
    /// <param name="childName">想要查找的子物体名称</param>
    /// <returns>如果没有找到,则返回null</returns>
    public static Transform GetChildByName(Transform trans, string childName)
    {
        // A null root yields null without any log, unlike the other helpers in this class.
        if (trans != null)
        {
            // 尝试在情节点下找出对应名字的子物体
            Transform resTrans = trans.transform.Find(childName);
            if (resTrans != null)
                return resTrans;
            // 递归找子节点
            for (int i = 0; i < trans.childCount; i++)
            {
                // Each recursive call repeats the direct-child Find on its own node, so child 0's
                // whole subtree is exhausted before child 1 is examined.
                Transform tempTrans = GetChildByName(trans.GetChild(i), childName);
                if (tempTrans != null)
                    return tempTrans;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取指定父节点下的所有子节点中包含指定组件的子节点
    /// </summary>
    /// <param name="trans">父节点</param>
    /// <param name="componentName">组件名称</param>
    public static List<Transform> GetAllChildsByComponent(Transform trans, string componentName, List<Transform> transList = null)
    {
        // One list is created on the outermost call and passed down, so every recursive call
        // appends to the same list. A caller-supplied list is appended to, not cleared.
        if (transList == null)
        {
            transList = new List<Transform>();
        }

        if (trans != null)
        {
            // The root itself is never tested, only its descendants. Each node is visited once, so
            // no transform is added twice by a single call.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform childTrans = trans.GetChild(i);
                // Matches the component's class or any base class by name, since GetComponent(string)
                // takes only the exact class and the built-in layout groups derive from LayoutGroup.
                if (HasComponentByName(childTrans, componentName))
                {
                    transList.Add(childTrans);
                }
                // Recursing after the match test gives pre-order: a matching parent appears in the
                // list before its matching descendants.
                GetAllChildsByComponent(childTrans, componentName, transList);
            }
        }

        return transList;
    }

    //是否有类名或基类名为componentName的组件
    private static bool HasComponentByName(Transform trans, string componentName)
    {
        // GetComponents<Component> also returns the Transform, so a name such as "Transform" or
        // "Component" matches every object.
        foreach (Component component in trans.gameObject.GetComponents<Component>())
        {
            // Walks from the concrete type up to System.Object and compares only the simple,
            // case-sensitive type name, ignoring namespaces. For example, a HorizontalLayoutGroup
            // is tested as HorizontalLayoutGroup, then HorizontalOrVerticalLayoutGroup, then
            // LayoutGroup, and matches "LayoutGroup" on that third step.
            for (System.Type type = component.GetType(); type != null; type = type.BaseType)
            {
                if (type.Name == componentName)
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion


    #region(零碎方法)

    /// <summary>
    /// Sets activeSelf unconditionally; a null object only logs.
    /// </summary>
    public static void SetActive(GameObject go, bool isActive)
    {
        if (go != null)
        {
            go.SetActive(isActive);
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
    }

    public static void ShowObj(GameObject go)
    {
        if (go != null)
        {
            // Compares activeSelf, not activeInHierarchy, so an object under an inactive parent
            // becomes activeSelf but stays invisible until the parent is shown.
            if (go.activeSelf == false)
            {
                go.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
    }

    public static void HideObj(GameObject go)
    {
        if (go != null)
        {
            // Skips the SetActive call when the object is already inactive, mirroring ShowObj.
            if (go.activeSelf == true)
            {
                go.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
    }

    public static void RemoveAllChild(GameObject go)
    {
        if (go != null)
        {
            int childCount = go.transform.childCount;
            // The count is read once before the loop. Object.Destroy is deferred until after the
            // current Update loop, so the children stay in the hierarchy and GetChild(i) keeps
            // pointing at the same child while the loop runs.
            for (int i = 0; i < childCount; ++i)
            {
                GameObject.Destroy(go.transform.GetChild(i).gameObject);
            }
        }
        else
        {
            Debug.LogError("移除所有子节点失败 传入了空的GameObject");
        }
    }

    public static GameObject AddPrefabChild(GameObject go, string path)
    {
        if (go == null)
        {
            // A null parent falls back to the UI root held by UIMainRoot, so the prefab is still
            // parented somewhere.
            go = UIMainRoot.Ins.uiRoot;
        }

        // Returns whatever ResourceMgr.LoadPrefab returns for this path and parent, without any
        // check here.
        return ResourceMgr.Ins.LoadPrefab(path, go);
    }

    public static void DestroyGameObject(GameObject go)
    {
        if (go != null)
        {
            // Destruction is deferred by Unity until after the current Update loop, so the object
            // can still be reached for the rest of this frame.
            GameObject.Destroy(go);
        }
        else
        {
            Debug.LogError("销毁GameObject失败 传入了空的GameObject");
        }
    }

    #endregion


    #region(设置位置与尺寸)

    /// <summary>
    /// Template for every Get…Component method below: it returns the component when present and
    /// otherwise logs which case failed (null object, or missing component with the object's name),
    /// then returns null.
    /// </summary>
    public static RectTransform GetRectTransformComponent(GameObject go)
    {
        if (go != null)
        {
            RectTransform rectTrans = go.GetComponent<RectTransform>();
            if (rectTrans != null)
            {
                return rectTrans;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有RectTransform [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    #region >尺寸

    /// <summary>
    /// A missing RectTransform logs once in GetRectTransformComponent and again in the
    /// RectTransform overload.
    /// </summary>
    public static void SetSize(GameObject go, float width, float height)
    {
        RectTransform rectTrans = GetRectTransformComponent(go);
        SetSize(rectTrans, width, height);
    }

    public static void SetSize(RectTransform rectTrans, float width, float height)
    {
        if (rectTrans != null)
        {
            Vector2 size = new Vector2(width, height);
            // sizeDelta is the size relative to the anchors. It equals the visible size only when
            // the anchors meet at a point; with anchors stretched across a parent 400 wide, a
            // width of -20 means 380.
            rectTrans.sizeDelta = size;
        }
        else
        {
            Debug.LogError("设置尺寸失败");
        }
    }

    public static void SetSize(GameObject go, Vector2 size)
    {
        RectTransform rectTrans = GetRectTransformComponent(go);
        SetSize(rectTrans, size);
    }

    public static void SetSize(RectTransform rectTrans, Vector2 size)
    {
        if (rectTrans != null)
        {
            rectTrans.sizeDelta = size;
        }
        else
        {
            Debug.LogError("设置尺寸(Vextor2)失败");
        }
    }

    public static Vector2 GetSize(GameObject go)
    {
        RectTransform rectTrans = GetRectTransformComponent(go);
        return GetSize(rectTrans);
    }

    public static Vector2 GetSize(RectTransform rectTrans)
    {
        if (rectTrans != null)
        {
            // Returns the anchor-relative sizeDelta, not the rendered size; use GetRect for the
            // actual width and height.
            return rectTrans.sizeDelta;
        }
        else
        {
            Debug.LogError("获取尺寸失败");
        }
        // A failed lookup returns (0,0), which callers cannot tell apart from a genuinely
        // zero-sized rect except through the logged error.
        return Vector2.zero;
    }

    public static Rect GetRect(GameObject go)
    {
        RectTransform rectTrans = GetRectTransformComponent(go);
        return GetRect(rectTrans);
    }

    public static Rect GetRect(RectTransform rectTrans)
    {
        if (rectTrans != null)
        {
            // rect is the computed local rectangle: for the stretched example above (parent 400,
            // sizeDelta.x -20) its width is 380, and its position depends on the pivot.
            return rectTrans.rect;
        }
        else
        {
            Debug.LogError("获取Rect失败");
        }
        return Rect.zero;
    }

    public static void RebuildLayout(GameObject go)
    {
        RectTransform rectTrans = GetRectTransformComponent(go);
        if (rectTrans != null)
        {
            // Rebuilds the layout of this RectTransform in the current call, without waiting for
            // Unity's normal layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrans);
        }
    }

    public static void ForceRebuildLayout(GameObject go, bool isAllLayout)
    {
        if (go != null)
        {
            // The object itself is always rebuilt, whether or not it has a layout component.
            List<Transform> rectTransList = new List<Transform>
            {
                // 获取自身的布局
                go.transform
            };

            if (isAllLayout)
            {
                // 获取子节点中所有的LayoutGroup
                GetAllChildsByComponent(go.transform, "LayoutGroup", rectTransList);
            }

            foreach (var item in rectTransList)
            {
                RectTransform rectTrans = GetRectTransformComponent(item.gameObject);
                if (rectTrans != null)
                {
                    // 一帧后再强制更新
                    CoroutineMgr.Ins.RunCoroutineAtEndOfTheFrame(() =>
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrans);
                    });
                }
                else
                {
                    Debug.LogError("重建组件内部布局失败");
                }
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
    }

    #endregion

    #endregion


    #region(设置点击事件)

    /// <summary>
    /// Same lookup-and-log pattern as GetRectTransformComponent.
    /// </summary>
    public static Button GetButtonComponent(GameObject go)
    {
        if (go != null)
        {
            Button btn = go.GetComponent<Button>();
            if (btn != null)
            {
                return btn;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Button [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static void AddClickFunc(GameObject go, UnityAction clickFunc)
    {
        // A null callback is rejected before the Button lookup, so an existing listener is not
        // cleared by mistake.
        if (clickFunc != null)
        {
            Button btn = GetButtonComponent(go);
            if (btn != null)
            {
                // Clearing first makes this a replace, not an append: after two calls only the
                // second callback fires. RemoveAllListeners drops only listeners added from code;
                // ones set in the Inspector remain.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(clickFunc);
            }
            else
            {
                Debug.LogError("添加按钮点击方法失败");
            }
        }
        else
        {
            Debug.LogError("添加按钮点击方法失败 UnityAction为空");
        }
    }

    public static void ClearClickFunc(GameObject go)
    {
        Button btn = GetButtonComponent(go);
        if (btn != null)
        {
            // Like AddClickFunc, this removes only listeners added at runtime.
            btn.onClick.RemoveAllListeners();
        }
        else
        {
            Debug.LogError("清除按钮点击方法失败");
        }
    }

    #endregion


    #region(设置文字内容)

    public static Text GetTextComponent(GameObject go)
    {
        if (go != null)
        {
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                return text;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Text [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static void SetText(GameObject go, string str)
    {
        // Only null is rejected; an empty string is written and clears the label.
        if (str != null)
        {
            Text text = GameObjectHelper.GetTextComponent(go);
            if (text != null)
            {
                text.text = str;
            }
            else
            {
                Debug.LogError("修改文字失败");
            }
        }
        else
        {
            Debug.LogError("修改文字失败 string为空");
        }
    }

    public static string GetText(GameObject go)
    {
        Text text = GameObjectHelper.GetTextComponent(go);
        if (text != null)
        {
            return text.text;
        }
        else
        {
            Debug.LogError("获取文字失败");
        }

        // A failed lookup returns an empty string, the same value as a Text that is really empty;
        // only the log distinguishes them.
        return "";
    }

    #endregion


    #region(设置图片)

    public static Image GetImageComponent(GameObject go)
    {
        if (go != null)
        {
            Image img = go.GetComponent<Image>();
            if (img != null)
            {
                return img;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Image [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static void SetImage(GameObject go, string path)
    {
        if (path != null)
        {
            Image img = GetImageComponent(go);
            if (img != null)
            {
                // Resources.Load takes a path relative to a Resources folder, without a file
                // extension.
                Sprite sp = Resources.Load<Sprite>(path);
                if (sp != null)
                {
                    // On load failure this assignment is skipped, so the Image keeps its previous
                    // sprite.
                    img.sprite = sp;
                }
                else
                {
                    Debug.LogErrorFormat("读取图片失败 path = [{0}]", path);
                }
            }
            else
            {
                Debug.LogError("设置图片失败");
            }
        }
        else
        {
            Debug.LogError("设置图片失败 path为空");
        }
    }

    public static void SetExternalImage(GameObject go, string path, int width, int height)
    {
        if (path != null)
        {
            Image img = GetImageComponent(go);
            if (img != null)
            {
                // Loading is delegated to ResourceMgr with the given width and height; as with
                // SetImage, a null result leaves the current sprite in place.
                Sprite sp = ResourceMgr.Ins.LoadExternalSprite(path, width, height);
                if (sp != null)
                {
                    img.sprite = sp;
                }
                else
                {
                    Debug.LogErrorFormat("读取图片失败 path = [{0}]", path);
                }
            }
            else
            {
                Debug.LogError("设置外部图片失败");
            }
        }
        else
        {
            Debug.LogError("设置外部图片失败 path为空");
        }
    }

    public static void SetImageColor(GameObject go, Color color)
    {
        Image img = GetImageComponent(go);
        if (img != null)
        {
            img.color = color;
        }
        else
        {
            Debug.LogError("设置图片颜色失败");
        }
    }

    /// <summary>
    /// 根据RGB颜色值设置图片的颜色和透明度
    /// </summary>
    /// <param name="go">设置颜色的图片</param>
    /// <param name="color">图片颜色RGB值</param>
    /// <param name="a">如果传入的值不为-1就设置颜色的透明度</param>
    public static void SetImageColor(GameObject go, Vector3 color, int a = -1)
    {
        Image img = GetImageComponent(go);
        if (img != null)
        {
            // Channels are given in 0–255 and scaled to Unity's 0–1 range; the three-argument
            // Color constructor sets alpha to 1. For example, (255, 128, 0) becomes (1, ~0.502, 0,
            // 1).
            Color myColor = new Color(color.x / 255.0f, color.y / 255.0f, color.z / 255.0f);
            // -1 is the "leave alpha at 1" sentinel, so alpha stays opaque rather than keeping the
            // Image's old alpha; a = 128 gives alpha ~0.502.
            if (-1 != a)
            {
                myColor.a = a / 255.0f;
            }
            img.color = myColor;
        }
        else
        {
            Debug.LogError("设置图片颜色失败");
        }
    }

    public static void SetImageNativeSize(GameObject go)
    {
        Image img = GetImageComponent(go);
        if (img != null)
        {
            // Resizes the Image's RectTransform to its sprite's native size.
            img.SetNativeSize();
        }
        else
        {
            Debug.LogError("设为图片原尺寸失败");
        }
    }

    #endregion

    #region(设置输入框)

    public static InputField GetInputFieldComponent(GameObject go)
    {
        if (go != null)
        {
            InputField inputField = go.GetComponent<InputField>();
            if (inputField != null)
            {
                return inputField;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有InputField [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static string GetInputText(GameObject go)
    {
        var inputField = GetInputFieldComponent(go);
        if (inputField != null)
        {
            return inputField.text;
        }
        else
        {
            Debug.LogError("获取输入文本失败");
            // Returns null on failure rather than an empty string, so callers can tell a missing
            // InputField from empty input.
            return null;
        }
    }

    #endregion

    #region(设置可滚动视图)

    public static ScrollRect GetScrollRectComponent(GameObject go)
    {
        if (go != null)
        {
            ScrollRect scrollRect = go.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                return scrollRect;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有scrollRect [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }
    #endregion


    #region(设置滑动条)

    public static Slider GetSliderComponent(GameObject go)
    {
        if (go != null)
        {
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                return slider;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有slider [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static void SetSliderValue(GameObject go, float value)
    {
        Slider slider = GetSliderComponent(go);
        if (slider != null)
        {
            // Slider.value clamps to the slider's current min and max range, and rounds when
            // wholeNumbers is set.
            slider.value = value;
        }
        else
        {
            Debug.LogError("设置滑动条的数值失败");
        }
    }

    public static void SetSliderMaxAndMin(GameObject go, float maxValue, float minValue, float value = -1)
    {
        Slider slider = GetSliderComponent(go);
        if (slider != null)
        {
            // The range is set before the value so that the value is clamped against the new
            // bounds, not the old ones.
            slider.maxValue = maxValue;
            slider.minValue = minValue;
            // -1 is a sentinel meaning "start at the minimum", so -1 itself cannot be chosen as
            // the value here. For example, (10, 0) gives value 0, and (10, 0, 5) gives 5.
            if (-1 == value)
                slider.value = minValue;
            else
                slider.value = value;
        }
        else
        {
            Debug.LogError("设置滑动条的MAX和MIN失败");
        }
    }

    #endregion


    #region(设置Canvas)

    public static Canvas GetCanvasComponent(GameObject go)
    {
        if (go != null)
        {
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null)
            {
                return canvas;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Canvas [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }

    public static void SetCanvasSortingOrder(GameObject go, int depth)
    {
        Canvas canvas = GetCanvasComponent(go);
        if (canvas != null)
        {
            // Within the same sorting layer, a higher sortingOrder draws above a lower one.
            canvas.sortingOrder = depth;
        }
        else
        {
            Debug.LogError("设置层级失败");
        }
    }

    #endregion

    #region(获取Animator)
    public static Animator GetAnimatorComponent(GameObject go)
    {
        if (go != null)
        {
            Animator anim = go.GetComponent<Animator>();
            if (anim != null)
            {
                return anim;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Animator [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }

        return null;
    }
    #endregion

    #region(设置单选框与多选框)

    public static Toggle GetToggleComp(GameObject go)
    {
        if (go != null)
        {
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                return toggle;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Toggle [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }

    public static void AddToggleValueChangedFunc(GameObject go, UnityAction<bool> valueChangedFunc)
    {
        Toggle toggle = GameObjectHelper.GetToggleComp(go);
        if (toggle != null)
        {
            // Replaces every code-added listener with this one; a null delegate is passed through
            // without a check here.
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener(valueChangedFunc);
        }
        else
        {
            Debug.LogError("添加Toggle值变化监听失败");
        }
    }

    public static void ClearToggleValueChangedFunc(GameObject go)
    {
        Toggle toggle = GameObjectHelper.GetToggleComp(go);
        if (toggle != null)
        {
            // Removes only listeners added from code; Inspector-bound ones remain.
            toggle.onValueChanged.RemoveAllListeners();
        }
        else
        {
            Debug.LogError("移除Toggle值变化监听失败 UnityAction为空");
        }
    }

    public static ToggleGroup GetToggleGroupComp(GameObject go)
    {
        if (go != null)
        {
            ToggleGroup toggleGroup = go.GetComponent<ToggleGroup>();
            if (toggleGroup != null)
            {
                return toggleGroup;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有ToggleGroup [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }

    #endregion

    #region(设置多标签页)

    public static Tab GetTabComp(GameObject go)
    {
        if (go != null)
        {
            Tab tab = go.GetComponent<Tab>();
            if (tab != null)
            {
                return tab;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Tab [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }

    public static TabGroup GetTabGroupComp(GameObject go)
    {
        if (go != null)
        {
            TabGroup tabGroup = go.GetComponent<TabGroup>();
            if (tabGroup != null)
            {
                return tabGroup;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有TabGroup [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }

    public static void AddTabToTabGroup(Tab tab, TabGroup tabGroup)
    {
        // Both the tab and the group must be present; otherwise nothing is added and a single
        // error is logged.
        if (tab != null && tabGroup != null)
        {
            tabGroup.AddTab(tab);
        }
        else
        {
            Debug.LogError("添加Tab到TabGroup中失败");
        }
    }

    public static void AddTabToTabGroup(Tab tab, GameObject tabGroup)
    {
        // The GameObject overloads only convert to components and forward, so a missing component
        // logs in GetTabGroupComp or GetTabComp and again here.
        AddTabToTabGroup(tab, GetTabGroupComp(tabGroup));
    }

    public static void AddTabToTabGroup(GameObject tab, TabGroup tabGroup)
    {
        AddTabToTabGroup(GetTabComp(tab), tabGroup);
    }

    public static void AddTabToTabGroup(GameObject tab, GameObject tabGroup)
    {
        AddTabToTabGroup(GetTabComp(tab), GetTabGroupComp(tabGroup));
    }

    public static void AddTabGroupValueChangedFunc(GameObject go, UnityAction<string> valueChangedFunc)
    {
        TabGroup tabGroup = GetTabGroupComp(go);
        if (tabGroup != null)
        {
            // Like the other registration helpers, this replaces earlier code-added listeners
            // rather than stacking them.
            tabGroup.onValueChanged.RemoveAllListeners();
            tabGroup.onValueChanged.AddListener(valueChangedFunc);
        }
        else
        {
            Debug.LogError("注册TabGroup中的Tab变换回调失败");
        }
    }

    public static void ClearTabGroupValueChangedFunc(GameObject go)
    {
        TabGroup tabGroup = GetTabGroupComp(go);
        if (tabGroup != null)
        {
            tabGroup.onValueChanged.RemoveAllListeners();
        }
        else
        {
            Debug.LogError("移除TabGroup中的Tab变换回调失败");
        }
    }

    public static void SetSelectTab(TabGroup tabGroup, Tab tab)
    {
        if (tabGroup != null)
        {
            // Only the group is null-checked; the tab is forwarded to TabGroup.SetSelectTab as
            // given.
            tabGroup.SetSelectTab(tab);
        }
        else
        {
            Debug.LogError("设置选中的Tab失败");
        }
    }

    public static void SetSelectTab(GameObject tabGroup, Tab tab)
    {
        SetSelectTab(GetTabGroupComp(tabGroup), tab);
    }

    public static void SetSelectTab(TabGroup tabGroup, GameObject tab)
    {
        SetSelectTab(tabGroup, GetTabComp(tab));
    }

    public static void SetSelectTab(GameObject tabGroup, GameObject tab)
    {
        SetSelectTab(GetTabGroupComp(tabGroup), GetTabComp(tab));
    }

    public static void SetSelectTab(TabGroup tabGroup, int tabIndex)
    {
        if (tabGroup != null)
        {
            // The index is forwarded unchecked; its valid range is decided by TabGroup.
            tabGroup.SetSelectTab(tabIndex);
        }
        else
        {
            Debug.LogError("设置选中的Tab失败");
        }
    }

    public static void SetSelectTab(GameObject tabGroup, int tabIndex)
    {
        SetSelectTab(GetTabGroupComp(tabGroup), tabIndex);
    }

    public static void SetSelectTab(TabGroup tabGroup, string tabName)
    {
        if (tabGroup != null)
        {
            // The name is forwarded unchecked to TabGroup's string overload.
            tabGroup.SetSelectTab(tabName);
        }
        else
        {
            Debug.LogError("设置选中的Tab失败");
        }
    }

    public static void SetSelectTab(GameObject tabGroup, string tabName)
    {
        SetSelectTab(GetTabGroupComp(tabGroup), tabName);
    }
    #endregion


    #region(拖拽注册)
    /// <summary>
    /// 添加开始拖拽注册方法
    /// </summary>
    public static void AddBeginDragHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        // Both arguments are required. The error message formats both values, so the log shows
        // which one was null.
        if (go != null && luaFunc != null)
        {
            // Get-or-add: repeated calls reuse the one handler component instead of stacking
            // duplicates.
            var beginDragHandler = go.GetComponent<EventBeginDragHandler>();
            if (beginDragHandler == null)
            {
                beginDragHandler = go.AddComponent<EventBeginDragHandler>();
            }
            // Reached with null only if AddComponent did not produce a component.
            if (beginDragHandler != null)
            {
                // Overwrites the stored Lua function, so only the most recent registration is
                // kept.
                beginDragHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加BeginDragHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加拖拽注册方法
    /// </summary>
    public static void AddDragHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add and overwrite behaviour as AddBeginDragHandler, applied to
            // EventDragHandler.
            var dragHandler = go.GetComponent<EventDragHandler>();
            if (dragHandler == null)
            {
                dragHandler = go.AddComponent<EventDragHandler>();
            }
            if (dragHandler != null)
            {
                dragHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加DragHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加结束拖拽注册方法
    /// </summary>
    public static void AddEndDragHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern, for EventEndDragHandler.
            var endDragHandler = go.GetComponent<EventEndDragHandler>();
            if (endDragHandler == null)
            {
                endDragHandler = go.AddComponent<EventEndDragHandler>();
            }
            if (endDragHandler != null)
            {
                endDragHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加EndDragHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加点击事件
    /// </summary>
    public static void AddPointerClickHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern. This handler component is separate from Button.onClick, so
            // AddClickFunc does not affect it.
            var pointerClickHandler = go.GetComponent<EventPointerClickHandler>();
            if (pointerClickHandler == null)
            {
                pointerClickHandler = go.AddComponent<EventPointerClickHandler>();
            }
            if (pointerClickHandler != null)
            {
                pointerClickHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加PointerClickHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加按下方法
    /// </summary>
    public static void AddPointerDownHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern, for EventPointerDownHandler.
            var pointDownHandler = go.GetComponent<EventPointerDownHandler>();
            if (pointDownHandler == null)
            {
                pointDownHandler = go.AddComponent<EventPointerDownHandler>();
            }
            if (pointDownHandler != null)
            {
                pointDownHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加PointerDownHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加抬起方法
    /// </summary>
    public static void AddPointerUpHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern, for EventPointerUpHandler.
            var pointUpHandler = go.GetComponent<EventPointerUpHandler>();
            if (pointUpHandler == null)
            {
                pointUpHandler = go.AddComponent<EventPointerUpHandler>();
            }
            if (pointUpHandler != null)
            {
                pointUpHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加PointerUpHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加进入方法
    /// </summary>
    public static void AddPointerEnterHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern, for EventPointerEnterHandler.
            var pointEnterHandler = go.GetComponent<EventPointerEnterHandler>();
            if (pointEnterHandler == null)
            {
                pointEnterHandler = go.AddComponent<EventPointerEnterHandler>();
            }
            if (pointEnterHandler != null)
            {
                pointEnterHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加PointerEnterHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }

    /// <summary>
    /// 添加退出方法
    /// </summary>
    public static void AddPointerExitHandler(GameObject go, XLua.LuaFunction luaFunc)
    {
        if (go != null && luaFunc != null)
        {
            // Same get-or-add pattern, for EventPointerExitHandler.
            var pointExitHandler = go.GetComponent<EventPointerExitHandler>();
            if (pointExitHandler == null)
            {
                pointExitHandler = go.AddComponent<EventPointerExitHandler>();
            }
            if (pointExitHandler != null)
            {
                pointExitHandler.luaFunc = luaFunc;
            }
            else
            {
                Debug.LogError("添加PointerExitHandler失败");
            }
        }
        else
        {
            Debug.LogErrorFormat("传入了空的GameObject[{0}]或luaFunc[{1}]", go, luaFunc);
        }
    }
    #endregion


    #region(设置摇杆)
    /// <summary>
    /// Same lookup-and-log pattern as the other component getters.
    /// </summary>
    public static Joystick GetJoystickComp(GameObject go)
    {
        if (go != null)
        {
            var comp = go.GetComponent<Joystick>();
            if (comp != null)
            {
                return comp;
            }
            else
            {
                Debug.LogErrorFormat("组件中没有Joystick [{0}]", go.name);
            }
        }
        else
        {
            Debug.LogError("传入了空的GameObject");
        }
        return null;
    }

    public static void AddJoystickMoveSlopeEventFunc(GameObject go, UnityAction<float> moveEventFunc)
    {
        
        Joystick joystick = GetJoystickComp(go);
        if (joystick != null)
        {
            // Replaces the slope listeners only; direction listeners are left untouched.
            joystick.moveSlopeEvent.RemoveAllListeners();
            joystick.moveSlopeEvent.AddListener(moveEventFunc);
        }
        else
        {
            Debug.LogError("注册Joystick中的移动回调失败");
        }
    }

    public static void AddJoystickMoveDirectionEventFunc(GameObject go, UnityAction<int> moveEventFunc)
    {

        Joystick joystick = GetJoystickComp(go);
        if (joystick != null)
        {
            // Replaces the direction listeners only; slope listeners are left untouched.
            joystick.moveDirectionEvent.RemoveAllListeners();
            joystick.moveDirectionEvent.AddListener(moveEventFunc);
        }
        else
        {
            Debug.LogError("注册Joystick中的移动回调失败");
        }
    }

    public static void ClearJoystickMoveEventFunc(GameObject go)
    {
        Joystick joystick = GetJoystickComp(go);
        if (joystick != null)
        {
            // Clears both event lists, so it undoes both registration methods at once.
            joystick.moveDirectionEvent.RemoveAllListeners();
            joystick.moveSlopeEvent.RemoveAllListeners();
        }
        else
        {
            Debug.LogError("移除Joystick中的移动回调失败");
        }
    }
    #endregion
}
