/*
 * Drives Joystick with pointer calls and mouse positions and checks where the stick sits, which
 * arrow objects show, and which directions and slopes reach the listeners added through
 * GameObjectHelper. Press, release, enter and exit go straight to the joystick's handler methods,
 * while moves go through Input.mousePosition and a frame. Positions are given as offsets from the
 * screen centre.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static EJoystickDirection;

public class JoystickTests : SceneTest
{
    public JoystickTests()
    {
        Program.BuildStartScene();
    }

    static Joystick MakeJoystick(EJoystickDirectionType directionType, EJoystickMoveType clickType)
    {
        // The joystick gets a Stick child and, found by reflection, one child for each public
        // field whose name starts with arrow, so new arrow fields are filled without changes here.
        GameObject go = Make("Joystick", null);
        Joystick joystick = go.AddComponent<Joystick>();
        joystick.directionType = directionType;
        joystick.clickType = clickType;
        joystick.stick = Make("Stick", go.transform);
        foreach (FieldInfo arrow in typeof(Joystick).GetFields().Where(f => f.Name.StartsWith("arrow")))
        {
            arrow.SetValue(joystick, Make(arrow.Name, go.transform));
        }
        return joystick;
    }

    // 屏幕中心对着界面原点
    static PointerEventData At(float x, float y)
    {
        // 640 and 360 are half of the 1280 x 720 resolution that SceneTest sets.
        return new PointerEventData { position = new Vector2(640 + x, 360 + y) };
    }

    static void Drag(float x, float y)
    {
        Input.mousePosition = new Vector3(640 + x, 360 + y, 0);
        Frames(1);
    }

    static string[] ShownArrows(Joystick joystick)
    {
        // Names of the arrow fields whose object is active itself.
        return typeof(Joystick).GetFields().Where(f => f.Name.StartsWith("arrow") && ((GameObject)f.GetValue(joystick)).activeSelf).Select(f => f.Name).ToArray();
    }

    [Fact]
    public void Direct_mode_follows_the_pointer_within_reach()
    {
        Joystick joystick = MakeJoystick(EJoystickDirectionType.Direction4, EJoystickMoveType.Direct);
        joystick.stick.transform.localPosition = new Vector3(-200, -100, 0);
        List<int> sent = new List<int>();
        GameObjectHelper.AddJoystickMoveDirectionEventFunc(joystick.gameObject, sent.Add);
        joystick.OnPointerEnter(null);
        joystick.OnPointerDown(At(100, 0));
        Assert.Equal(new Vector3(100, 0, 0), joystick.stick.transform.localPosition);
        // Two frames at 400 to the right hold the stick at 250 on the same line and send Right
        // each time; back at 150 the stick follows, nothing more is sent and the arrows hide.
        Drag(400, 0);
        Drag(400, 0);
        Assert.Equal(new Vector3(250, 0, 0), joystick.stick.transform.localPosition);
        Assert.Equal(new[] { (int)Right, (int)Right }, sent);
        Assert.Equal(new[] { "arrowRight" }, ShownArrows(joystick));
        Drag(150, 0);
        Assert.Equal(new Vector3(150, 0, 0), joystick.stick.transform.localPosition);
        Assert.Equal(2, sent.Count);
        Assert.Empty(ShownArrows(joystick));
        Drag(100, 200);
        Assert.Equal(new[] { "arrowUp" }, ShownArrows(joystick));
        joystick.OnPointerUp(null);
        Assert.Equal(new Vector3(-200, -100, 0), joystick.stick.transform.localPosition);
        Assert.Empty(ShownArrows(joystick));
    }

    [Fact]
    public void Four_and_eight_way_directions_and_the_slope()
    {
        // Diagonals count as Up or Down with four ways, and (100, 50), about 26.6 degrees up, is
        // Right with four ways but UpRight with eight.
        var drags = new (float x, float y, EJoystickDirection four, EJoystickDirection eight)[]
        {
            (0, 100, Up, Up), (0, -100, Down, Down), (100, 0, Right, Right), (-100, 0, Left, Left),
            (100, 100, Up, UpRight), (-100, 100, Up, UpLeft), (100, -100, Down, DownRight), (-100, -100, Down, DownLeft),
            (100, 50, Right, UpRight),
        };
        // Each way count gets a fresh joystick pressed at the centre, so every drag is an offset
        // from (0, 0).
        foreach (EJoystickDirectionType type in new[] { EJoystickDirectionType.Direction4, EJoystickDirectionType.Direction8 })
        {
            Joystick joystick = MakeJoystick(type, EJoystickMoveType.Direct);
            List<int> sent = new List<int>();
            List<float> slopes = new List<float>();
            GameObjectHelper.AddJoystickMoveDirectionEventFunc(joystick.gameObject, sent.Add);
            GameObjectHelper.AddJoystickMoveSlopeEventFunc(joystick.gameObject, slopes.Add);
            joystick.OnPointerDown(At(0, 0));
            foreach (var drag in drags)
            {
                Drag(drag.x, drag.y);
            }
            joystick.OnPointerUp(null);
            var expected = drags.Select(d => (int)(type == EJoystickDirectionType.Direction4 ? d.four : d.eight));
            Assert.Equal(expected, sent);
            // The slope is y / x in float, so (0, 100) must give positive infinity and (0, -100)
            // negative infinity rather than an error.
            Assert.Equal(drags.Select(d => d.y / d.x), slopes);
        }
    }

    [Fact]
    public void Fixed_mode_starts_a_drag_only_while_the_pointer_is_in()
    {
        // A press before OnPointerEnter moves nothing, a press at (300, 300) after it does not
        // jump the stick, the next drag moves it to (100, 0), and after exit a press is ignored
        // again.
        Joystick joystick = MakeJoystick(EJoystickDirectionType.Direction4, EJoystickMoveType.Fixed);
        joystick.OnPointerDown(At(0, 0));
        Drag(100, 0);
        Assert.Equal(new Vector3(0, 0, 0), joystick.stick.transform.localPosition);
        joystick.OnPointerEnter(null);
        joystick.OnPointerDown(At(300, 300));
        Assert.Equal(new Vector3(0, 0, 0), joystick.stick.transform.localPosition);
        Drag(100, 0);
        Assert.Equal(new Vector3(100, 0, 0), joystick.stick.transform.localPosition);
        joystick.OnPointerUp(null);
        joystick.OnPointerExit(null);
        joystick.OnPointerDown(At(0, 0));
        Drag(120, 0);
        Assert.Equal(new Vector3(0, 0, 0), joystick.stick.transform.localPosition);
    }

    [Fact]
    public void Listener_helpers_replace_only_their_own_event()
    {
        Joystick joystick = MakeJoystick(EJoystickDirectionType.Direction8, EJoystickMoveType.Direct);
        GameObject go = joystick.gameObject;
        List<int> first = new List<int>();
        List<int> second = new List<int>();
        List<float> slopes = new List<float>();
        GameObjectHelper.AddJoystickMoveSlopeEventFunc(go, slopes.Add);
        GameObjectHelper.AddJoystickMoveDirectionEventFunc(go, first.Add);
        // The second direction listener replaces the first while the slope listener stays, as the
        // (0, 1, 1) counts show; after ClearJoystickMoveEventFunc a further drag reaches none.
        GameObjectHelper.AddJoystickMoveDirectionEventFunc(go, second.Add);
        joystick.OnPointerDown(At(0, 0));
        Drag(100, 0);
        Assert.Equal((0, 1, 1), (first.Count, second.Count, slopes.Count));
        GameObjectHelper.ClearJoystickMoveEventFunc(go);
        Drag(100, 0);
        Assert.Equal((0, 1, 1), (first.Count, second.Count, slopes.Count));

        log.Clear();
        // On an object with no Joystick the three helper calls log six errors between them.
        GameObject plain = Make("Plain", null);
        GameObjectHelper.AddJoystickMoveSlopeEventFunc(plain, slopes.Add);
        GameObjectHelper.AddJoystickMoveDirectionEventFunc(plain, first.Add);
        GameObjectHelper.ClearJoystickMoveEventFunc(plain);
        Assert.Equal(6, NewErrors());
    }
}
