/*
 * Tests the UI layer against a scene that the constructor rebuilds before each test. The tests
 * cover the canvas scaler, tree and widget helpers, resource loading, layout rebuilds, tabs, mesh
 * effects, delayed destruction and time conversion. Most tests build objects with Make, then
 * assert on component state. Where work is deferred to the end of a frame, they advance with
 * Frames. Error logging is checked through NewErrors, which the tests read as the count of errors
 * logged since the previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : SceneTest
{
    /// <summary>
    /// Each test starts from the same start scene, so UIMainRoot.Ins is available to every test.
    /// </summary>
    public UITests()
    {
        Program.BuildStartScene();
    }

    /// <summary>
    /// Counts horizontal layout passes only. The vertical pass is left empty so that each rebuild
    /// adds exactly one to rebuilds.
    /// </summary>
    class CountingLayout : LayoutGroup
    {
        public int rebuilds;

        public override void SetLayoutHorizontal()
        {
            rebuilds++;
        }

        public override void SetLayoutVertical()
        {
        }
    }

    [Fact]
    public void UIMainRoot_fits_the_scaler_to_the_screen()
    {
        Assert.Equal(new Vector2(1280, 720), UIMainRoot.Ins.scaler.referenceResolution);
        Assert.Equal(0, UIMainRoot.Ins.scaler.matchWidthOrHeight);
        // The scene is cleared and rebuilt after the resolution change so that the scaler is
        // created again for the new screen. A screen wider than the 1280x720 reference is expected
        // to switch matching from width (0) to height (1).
        EngineHost.ClearScene();
        Screen.SetResolution(2340, 1080, false);
        Program.BuildStartScene();
        Assert.Equal(1, UIMainRoot.Ins.scaler.matchWidthOrHeight);
        // 1.5 equals the screen height 1080 over the reference height 720.
        Assert.Equal(1.5f, GameSystemHelper.GetScreenRotia());
        UIMainRoot.Ins.uiCamera.transform.localPosition = new Vector3(10, 20, 0);
        // The point (1170, 540) is the centre of a 2340x1080 screen. It is expected to map to the
        // camera's offset of (10, 20) in root space.
        Assert.Equal(new Vector2(10, 20), GameSystemHelper.ScreenPointToLocalPoint(new Vector2(1170, 540), UIMainRoot.Ins.uiRoot.transform));
    }

    [Fact]
    public void Tree_helpers_find_show_hide_and_remove()
    {
        GameObject panel = Make("Panel", null);
        GameObject row = Make("Row", panel.transform, typeof(Text));
        GameObject deep = Make("Deep", row.transform, typeof(Image));
        Assert.Equal(deep.transform, GameObjectHelper.GetChildByName(panel.transform, "Deep"));
        // Text and Image both derive from Graphic, so both descendants match, in tree order. The
        // panel itself has no Graphic and is not included.
        Assert.Equal(new[] { row.transform, deep.transform }, GameObjectHelper.GetAllChildsByComponent(panel.transform, "Graphic"));
        GameObjectHelper.HideObj(row);
        Assert.False(row.activeSelf);
        GameObjectHelper.ShowObj(row);
        Assert.True(row.activeSelf);
        GameObjectHelper.SetActive(row, false);
        Assert.False(row.activeSelf);
        GameObjectHelper.RemoveAllChild(panel);
        // Removal takes effect only at the end of the frame: the child is still counted here and
        // gone after one frame. Unity's overloaded == then reports the destroyed object as null.
        Assert.Equal(1, panel.transform.childCount);
        Frames(1);
        Assert.Equal(0, panel.transform.childCount);
        Assert.True(deep == null);
        GameObjectHelper.DestroyGameObject(panel);
        Frames(1);
        Assert.True(panel == null);
    }

    [Fact]
    public void Prefabs_tables_and_text_load_from_Resources()
    {
        GameObject parent = Make("Parent", null);
        GameObject panel = ResourceMgr.Ins.LoadPrefab("Prefabs/Panel", parent);
        Assert.Equal("Panel(Clone)", panel.name);
        Assert.Equal(parent.transform, panel.transform.parent);
        Assert.Equal(UIMainRoot.Ins.uiRoot.transform, GameObjectHelper.AddPrefabChild(null, "Prefabs/Panel").transform.parent);
        Assert.Equal("DEBUG=FALSE", ResourceMgr.Ins.LoadTextAsset("Config.ini").text.Trim());
        // With the second argument true, a missing asset returns null without logging. Without it,
        // each of the two missing loads below logs one error.
        Assert.Null(ResourceMgr.Ins.LoadTextAsset("Nothing", true));
        Assert.Equal(0, NewErrors());
        Assert.Null(ResourceMgr.Ins.LoadTextAsset("Nothing"));
        Assert.Null(ResourceMgr.Ins.LoadPrefab("Prefabs/Nothing"));
        Assert.Equal(2, NewErrors());
        Assert.Equal(9, (int)ResourceMgr.LoadTableJson("Maze")["width"]);
        Assert.Null(ResourceMgr.LoadTableJson("Nothing"));
    }

    [Fact]
    public void Size_and_layout_rebuilds()
    {
        GameObject list = Make("List", null, typeof(CountingLayout));
        GameObject inner = Make("Inner", Make("Plain", list.transform).transform, typeof(CountingLayout));
        GameObjectHelper.SetSize(list, 100, 40);
        Assert.Equal(new Vector2(100, 40), GameObjectHelper.GetSize(list));
        // The expected rect starts at minus half the size on each axis, (-50, -20), as with a
        // centred pivot.
        Assert.Equal(new Rect(-50, -20, 100, 40), GameObjectHelper.GetRect(list));
        GameObjectHelper.RebuildLayout(list);
        Assert.Equal(1, list.GetComponent<CountingLayout>().rebuilds);
        GameObjectHelper.ForceRebuildLayout(list, true);
        // ForceRebuildLayout does not rebuild at once. After one frame both counts rise, and this
        // includes the nested layout that sits under a Plain object with no layout of its own.
        Assert.Equal((1, 0), (list.GetComponent<CountingLayout>().rebuilds, inner.GetComponent<CountingLayout>().rebuilds));
        Frames(1);
        Assert.Equal((2, 1), (list.GetComponent<CountingLayout>().rebuilds, inner.GetComponent<CountingLayout>().rebuilds));
    }

    [Fact]
    public void Widget_helpers_set_and_read_their_component()
    {
        GameObject go = Make("Widget", null, typeof(Button), typeof(Text), typeof(InputField), typeof(Slider),
            typeof(Canvas), typeof(Toggle), typeof(ScrollRect), typeof(Animator), typeof(ToggleGroup));
        int clicks = 0;
        GameObjectHelper.AddClickFunc(go, () => clicks++);
        // Adding a second click handler replaces the first. Invoking therefore adds only 10, and
        // after ClearClickFunc the second invoke adds nothing, leaving 10 rather than 11 or 22.
        GameObjectHelper.AddClickFunc(go, () => clicks += 10);
        go.GetComponent<Button>().onClick.Invoke();
        GameObjectHelper.ClearClickFunc(go);
        go.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(10, clicks);
        GameObjectHelper.SetText(go, "hi");
        // A null text is rejected with exactly one logged error and leaves "hi" in place.
        GameObjectHelper.SetText(go, null);
        Assert.Equal("hi", GameObjectHelper.GetText(go));
        Assert.Equal(1, NewErrors());
        go.GetComponent<InputField>().text = "typed";
        Assert.Equal("typed", GameObjectHelper.GetInputText(go));
        GameObjectHelper.SetSliderMaxAndMin(go, 10, 2);
        // With no value given, the slider is set to the new minimum, 2. The next call passes 7
        // explicitly.
        Assert.Equal(2, go.GetComponent<Slider>().value);
        GameObjectHelper.SetSliderMaxAndMin(go, 10, 2, 7);
        Assert.Equal(7, go.GetComponent<Slider>().value);
        GameObjectHelper.SetSliderValue(go, 4);
        Assert.Equal(4, go.GetComponent<Slider>().value);
        GameObjectHelper.SetCanvasSortingOrder(go, 5);
        Assert.Equal(5, go.GetComponent<Canvas>().sortingOrder);
        List<bool> toggled = new List<bool>();
        GameObjectHelper.AddToggleValueChangedFunc(go, value => toggled.Add(!value));
        // As with clicks, the second handler replaces the first. Only toggled.Add receives true,
        // and after the clear the false invoke adds nothing.
        GameObjectHelper.AddToggleValueChangedFunc(go, toggled.Add);
        go.GetComponent<Toggle>().onValueChanged.Invoke(true);
        GameObjectHelper.ClearToggleValueChangedFunc(go);
        go.GetComponent<Toggle>().onValueChanged.Invoke(false);
        Assert.Equal(new[] { true }, toggled);
        Assert.NotNull(GameObjectHelper.GetScrollRectComponent(go));
        Assert.NotNull(GameObjectHelper.GetAnimatorComponent(go));
        Assert.NotNull(GameObjectHelper.GetToggleGroupComp(go));
        Assert.Equal(0, NewErrors());
    }

    [Fact]
    public void Helpers_log_an_error_for_a_null_object_or_a_missing_component()
    {
        var nullOnly = new Action<GameObject>[]
        {
            go => GameObjectHelper.SetActive(go, true), GameObjectHelper.ShowObj, GameObjectHelper.HideObj,
            GameObjectHelper.RemoveAllChild, GameObjectHelper.DestroyGameObject, go => GameObjectHelper.ForceRebuildLayout(go, true),
        };
        var nullOrMissing = new Action<GameObject>[]
        {
            go => GameObjectHelper.SetSize(go, 1, 1), go => GameObjectHelper.GetSize(go), go => GameObjectHelper.GetRect(go),
            GameObjectHelper.RebuildLayout, go => GameObjectHelper.AddClickFunc(go, () => { }), GameObjectHelper.ClearClickFunc,
            go => GameObjectHelper.SetText(go, "x"), go => GameObjectHelper.GetText(go), go => GameObjectHelper.GetInputText(go),
            go => GameObjectHelper.SetSliderValue(go, 1), go => GameObjectHelper.SetSliderMaxAndMin(go, 1, 0),
            go => GameObjectHelper.SetCanvasSortingOrder(go, 1), go => GameObjectHelper.AddToggleValueChangedFunc(go, v => { }),
            GameObjectHelper.ClearToggleValueChangedFunc, go => GameObjectHelper.GetScrollRectComponent(go),
            go => GameObjectHelper.GetAnimatorComponent(go), go => GameObjectHelper.GetToggleGroupComp(go),
            go => GameObjectHelper.SetImage(go, "Images/Icon"), go => GameObjectHelper.SetImageColor(go, new Color(0, 0, 0, 1)),
            GameObjectHelper.SetImageNativeSize, go => GameObjectHelper.SetExternalImage(go, "x.png", 1, 1),
        };
        // bare has only a Transform, so every component lookup on it fails.
        GameObject bare = new GameObject("Bare");
        // nullOnly calls are tried with null only, while nullOrMissing calls are tried with both
        // null and bare. That gives 6 + 21 × 2 = 48 calls, and each must log at least one error.
        foreach (var (call, go) in nullOnly.Select(c => (c, (GameObject)null)).Concat(nullOrMissing.SelectMany(c => new[] { (c, (GameObject)null), (c, bare) })))
        {
            call(go);
            Assert.True(NewErrors() > 0);
        }
    }

    Tab MakeTab(string name, TabGroup group)
    {
        GameObject go = Make(name, group.transform, typeof(Button));
        // The object is inactive while Tab is added, so Unity defers the component's Awake and
        // OnEnable until clickButton and showRoot are assigned.
        go.SetActive(false);
        Tab tab = go.AddComponent<Tab>();
        tab.clickButton = go.GetComponent<Button>();
        tab.showRoot = Make(name + "Page", null);
        go.SetActive(true);
        tab.TabGroupRoot = group;
        return tab;
    }

    [Fact]
    public void Tabs_select_by_click_tab_index_and_name()
    {
        TabGroup group = Make("Tabs", null, typeof(TabGroup)).GetComponent<TabGroup>();
        Tab[] tabs = { MakeTab("A", group), MakeTab("B", group), MakeTab("C", group) };
        List<string> changes = new List<string>();
        GameObjectHelper.AddTabGroupValueChangedFunc(group.gameObject, changes.Add);
        tabs[1].clickButton.onClick.Invoke();
        // Clicking the already selected tab again fires no change, so "B" is recorded once.
        tabs[1].clickButton.onClick.Invoke();
        Assert.Equal(new[] { "B" }, changes);
        Assert.Equal(new[] { false, true, false }, tabs.Select(t => t.showRoot.activeSelf));
        // Index 5 is past the three tabs, so the selection stays on B and no change is recorded.
        GameObjectHelper.SetSelectTab(group, 5);
        Assert.Equal(new[] { false, true, false }, tabs.Select(t => t.IsSelect));
        GameObjectHelper.SetSelectTab(group, 2);
        GameObjectHelper.SetSelectTab(group.gameObject, "A");
        GameObjectHelper.SetSelectTab(group, tabs[1].gameObject);
        // Selecting by index 2, by the name "A" and by B's GameObject each fire one change, in
        // call order.
        Assert.Equal(new[] { "B", "C", "A", "B" }, changes);
        GameObjectHelper.ClearTabGroupValueChangedFunc(group.gameObject);
        GameObjectHelper.SetSelectTab(group, 0);
        // After the clear, selecting index 0 records nothing, so the count stays at 4.
        Assert.Equal(4, changes.Count);
        GameObject extra = Make("D", null);
        extra.AddComponent<Tab>();
        GameObjectHelper.AddTabToTabGroup(extra, group.gameObject);
        Assert.Equal(4, group.tabList.Count);
    }

    [Fact]
    public void CircleOutline_adds_eight_shadows_before_the_original()
    {
        CircleOutline outline = Make("Label", null, typeof(CircleOutline)).GetComponent<CircleOutline>();
        outline.effectDistance = new Vector2(2, 4);
        outline.effectColor = new Color(0, 0, 1, 1);
        List<UIVertex> original = Enumerable.Range(0, 3).Select(i => new UIVertex { position = new Vector3(i, 1, 0), color = new Color(1, 1, 1, 1) }).ToList();
        VertexHelper vh = new VertexHelper();
        vh.AddUIVertexTriangleStream(original);
        outline.ModifyMesh(vh);
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        // Diagonal offsets use 0.707 times each distance component: dx = 1.414 and dy = 2.828.
        float dx = 2 * 0.707f, dy = 4 * 0.707f;
        var offsets = new[] { (dx, dy), (2, 0), (dx, -dy), (0, -4), (-dx, -dy), (-2, 0), (-dx, dy), (0, 4) };
        var shadows = offsets.SelectMany(o => original.Select(v => new UIVertex { position = v.position + new Vector3(o.Item1, o.Item2, 0), color = outline.effectColor }));
        // Eight shadow copies, clockwise from upper right and each in effectColor, come before the
        // three original vertices.
        Assert.Equal(shadows.Concat(original), verts);
        outline.gameObject.SetActive(false);
        outline.ModifyMesh(vh);
        vh.GetUIVertexStream(verts);
        // 8 shadows × 3 + 3 originals = 27. An inactive outline is expected to leave the mesh
        // unchanged on the second pass.
        Assert.Equal(27, verts.Count);
    }

    [Fact]
    public void MultiFunctionText_keeps_words_together()
    {
        GameObject go = Make("Label", null, typeof(MultiFunctionText));
        GameObjectHelper.SetText(go, "a b c");
        // Each ordinary space is replaced with a non-breaking space (U+00A0), so the text can't
        // wrap between words.
        Assert.Equal("a\u00A0b\u00A0c", GameObjectHelper.GetText(go));
    }

    [Fact]
    public void AutoDelayDestroy_removes_its_object_after_waitTime()
    {
        GameObject go = new GameObject("Effect");
        go.AddComponent<AutoDelayDestroy>().waitTime = 1;
        Frames(4);
        // With waitTime 1, the object is expected to survive four frames and be gone after the
        // fifth.
        Assert.False(go == null);
        Frames(1);
        Assert.True(go == null);
    }

    [Fact]
    public void TimeHelper_converts_both_ways_and_tells_the_present()
    {
        long tick = TimeHelper.TimeStampToTick(1700000000, 8);
        Assert.Equal(new DateTime(2023, 11, 15, 6, 13, 20).Ticks, tick);
        // Converting the ticks back with the same offset 8 must return the original timestamp.
        Assert.Equal(1700000000, TimeHelper.TickToTimeStamp(tick, 8));
        // The expected current stamp takes local time in seconds since the Unix epoch, less 8 ×
        // 3600, and allows 2 seconds of drift either way.
        double now = (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds - 8 * 3600;
        Assert.InRange(TimeHelper.GetNowTimeStamp(), now - 2, now + 2);
        Assert.InRange(DateTime.Parse(TimeHelper.GetNowTimeStr()), DateTime.Now.AddSeconds(-2), DateTime.Now.AddSeconds(2));
    }
}
