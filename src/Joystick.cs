/*
 * Virtual joystick on a UI element: a press starts a drag, each frame the stick follows the mouse
 * within a clamped radius, and drags beyond a dead zone become a slope event plus a 4- or 8-way
 * direction event that also toggles the matching arrow object. Pointer enter records the stick's
 * rest position once per enable, and pointer up returns the stick there and clears the arrows.
 * clickType decides whether the press point becomes the drag origin (Direct) or the press only
 * counts while the pointer is inside (Fixed).
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

public class Joystick : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,
    IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    public EJoystickDirectionType directionType = EJoystickDirectionType.Direction4;
    
    public GameObject stick;
    public GameObject arrowUp;
    public GameObject arrowDown;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public GameObject arrowUpLeft;
    public GameObject arrowUpRight;
    public GameObject arrowDownLeft;
    public GameObject arrowDownRight;
    [SerializeField]
    public EJoystickMoveType clickType;

    private readonly float stickMoveDist = 150;                     //摇杆最远拖动距离
    private readonly float moveMinDist = 75;                        //捕获方向操作最小拖动距离

    /// <summary>
    /// Set on the first pointer enter after each enable so initPos is captured once; OnEnable
    /// clears it.
    /// </summary>
    private bool isInitPos = false;
    /// <summary>
    /// Tracks whether the pointer is over this object; only Fixed mode reads it, to decide whether
    /// a press starts a drag.
    /// </summary>
    private bool isPointIn = false;
    /// <summary>
    /// True from an accepted press until release; Update does nothing while it is false.
    /// </summary>
    private bool isDrag = false;
    /// <summary>
    /// Rest position of the stick, restored on release; it keeps its previous value (zero at first)
    /// if no enter has happened since the last enable.
    /// </summary>
    private Vector3 initPos;
    /// <summary>
    /// Drag origin in the stick parent's local space; only Direct mode assigns it, so in Fixed mode
    /// it stays at (0,0).
    /// </summary>
    private Vector2 clickPos;

    public JoystickMoveSlopeEvent moveSlopeEvent = new JoystickMoveSlopeEvent();
    /// <summary>
    /// Receives the int value of a direction, never None, on every frame the drag is past the dead
    /// zone.
    /// </summary>
    public JoystickMoveDirectionEvent moveDirectionEvent = new JoystickMoveDirectionEvent();

    private void OnEnable()
    {
        isInitPos = false;
    }

    private void Update()
    {
        if (isDrag)
        {
            // Reads Input.mousePosition each frame rather than event data, mapped against the
            // stick's parent in the same way as clickPos.
            Vector2 dragPos = GameSystemHelper.ScreenPointToLocalPoint(Input.mousePosition, stick.transform.parent);
            float dragMag = (dragPos - clickPos).magnitude;

            // Pulls the stick back onto the 150 radius along the same direction: a drag 300 away
            // gives rate 0.5, halving the offset to 150.
            if (dragMag > stickMoveDist)
            {
                float rate = 1 - stickMoveDist / dragMag;
                dragPos -= (dragPos - clickPos) * rate;
            }

            stick.transform.localPosition = dragPos;

            // Uses the unclamped distance; clamping only happens beyond 150, so the 75 dead zone
            // is unaffected.
            if (dragMag > moveMinDist)
            {
                // This is the slope of the clamped drag vector. When dx is 0, float division gives
                // ±Infinity; both modes put dx = 0 on the right-hand side, where that reads as up or
                // down.
                float k = (dragPos.y - clickPos.y) / (dragPos.x - clickPos.x);
                moveSlopeEvent.Invoke(k);

                switch (directionType)
                { 
                    // Quadrants are split at the diagonals, where |k| of 1 or more counts as
                    // vertical. For example, offset (40, 100) gives k 2.5, Up; (100, -40) gives
                    // -0.4, Right; an exact 45-degree drag such as (80, 80) goes to Up.
                    case EJoystickDirectionType.Direction4:

                        // A purely horizontal drag (dy = 0) falls into the lower branches, where k
                        // is ±0 and so reads as Right or Left.
                        if (dragPos.x >= clickPos.x && dragPos.y > clickPos.y)
                        {
                            if (k >= 1)
                            {
                                SendDirectionEvent(EJoystickDirection.Up);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Right);
                            }
                        }
                        else if (dragPos.x < clickPos.x && dragPos.y > clickPos.y)
                        {
                            if (k <= -1)
                            {
                                SendDirectionEvent(EJoystickDirection.Up);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Left);
                            }
                        }
                        else if (dragPos.x >= clickPos.x && dragPos.y <= clickPos.y)
                        {
                            if (k <= -1)
                            {
                                SendDirectionEvent(EJoystickDirection.Down);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Right);
                            }
                        }
                        else if (dragPos.x < clickPos.x && dragPos.y <= clickPos.y)
                        {
                            if (k >= 1)
                            {
                                SendDirectionEvent(EJoystickDirection.Down);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Left);
                            }
                        }

                        break;
                    // Each quadrant is split at slopes 2 and 0.5 (about 63.4 and 26.6 degrees), so
                    // diagonal sectors span about 37 degrees and straight ones about 53. For
                    // example, (60, 60) gives k 1, UpRight; (-30, -90) gives k 3, Down.
                    case EJoystickDirectionType.Direction8:

                        if (dragPos.x >= clickPos.x && dragPos.y > clickPos.y)
                        {
                            if (k >= 2)
                            {
                                SendDirectionEvent(EJoystickDirection.Up);
                            }
                            else if (k < 2 && k >= 0.5f)
                            {
                                SendDirectionEvent(EJoystickDirection.UpRight);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Right);
                            }
                        }
                        else if (dragPos.x < clickPos.x && dragPos.y > clickPos.y)
                        {
                            if (k <= -2)
                            {
                                SendDirectionEvent(EJoystickDirection.Up);
                            }
                            else if (k > -2 && k <= -0.5f)
                            {
                                SendDirectionEvent(EJoystickDirection.UpLeft);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Left);
                            }
                        }
                        else if (dragPos.x >= clickPos.x && dragPos.y <= clickPos.y)
                        {
                            if (k <= -2)
                            {
                                SendDirectionEvent(EJoystickDirection.Down);
                            }
                            else if (k > -2 && k <= -0.5f)
                            {
                                SendDirectionEvent(EJoystickDirection.DownRight);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Right);
                            }
                        }
                        else if (dragPos.x < clickPos.x && dragPos.y <= clickPos.y)
                        {
                            if (k >= 2)
                            {
                                SendDirectionEvent(EJoystickDirection.Down);
                            }
                            else if (k < 2 && k >= 0.5f)
                            {
                                SendDirectionEvent(EJoystickDirection.DownLeft);
                            }
                            else
                            {
                                SendDirectionEvent(EJoystickDirection.Left);
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Inside the dead zone all arrows are hidden and no direction event fires; the
                // slope event also stays silent.
                if (directionType == EJoystickDirectionType.Direction4 || directionType == EJoystickDirectionType.Direction8)
                {
                    SendDirectionEvent(EJoystickDirection.None);
                }
            }
        }
    }

    /// <summary>
    /// Shows only the arrow matching direction and hides the rest, skipping unassigned ones; None
    /// hides all of them. Listeners are called for every non-None direction, repeated each frame
    /// while held, but not when the direction returns to None.
    /// </summary>
    private void SendDirectionEvent(EJoystickDirection direction)
    {
        if (arrowUp != null)
        {
            arrowUp.SetActive(direction == EJoystickDirection.Up);
        }

        if (arrowDown != null)
        {
            arrowDown.SetActive(direction == EJoystickDirection.Down);
        }

        if (arrowLeft != null)
        {
            arrowLeft.SetActive(direction == EJoystickDirection.Left);
        }

        if (arrowRight != null)
        {
            arrowRight.SetActive(direction == EJoystickDirection.Right);
        }

        if (arrowUpLeft != null)
        {
            arrowUpLeft.SetActive(direction == EJoystickDirection.UpLeft);
        }

        if (arrowUpRight != null)
        {
            arrowUpRight.SetActive(direction == EJoystickDirection.UpRight);
        }

        if (arrowDownLeft != null)
        {
            arrowDownLeft.SetActive(direction == EJoystickDirection.DownLeft);
        }

        if (arrowDownRight != null)
        {
            arrowDownRight.SetActive(direction == EJoystickDirection.DownRight);
        }

        if (direction != EJoystickDirection.None)
        {
            moveDirectionEvent.Invoke((int)direction);
        }
    }

    #region 事件传递
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isInitPos)
        {
            isInitPos = true;
            // Only the first enter per enable records the rest position, so later enters while the
            // stick is displaced don't overwrite it.
            initPos = stick.transform.localPosition;
        }

        isPointIn = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointIn = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Direct: the press point becomes the drag origin and the stick jumps there. Fixed: the
        // drag starts only if the pointer entered first, and the origin is unchanged.
        if (clickType == EJoystickMoveType.Direct)
        {
            isDrag = true;
            clickPos = GameSystemHelper.ScreenPointToLocalPoint(eventData.position, stick.transform.parent);
            stick.transform.localPosition = clickPos;
        }
        else
        {
            if (isPointIn)
            {
                isDrag = true;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Unity sends this to the object that received the press, so the drag ends even if the
        // release happens outside the joystick.
        if (isDrag)
        {
            isDrag = false;

            stick.transform.localPosition = initPos;

            if (directionType == EJoystickDirectionType.Direction4 || directionType == EJoystickDirectionType.Direction8)
            {
                SendDirectionEvent(EJoystickDirection.None);
            }
        }
    }
    #endregion
}

/// <summary>
/// Raised every frame with the slope k of a drag past moveMinDist.
/// </summary>
public class JoystickMoveSlopeEvent : UnityEvent<float>
{

}

//int值就是EJoystickDirection中对应项的int值
public class JoystickMoveDirectionEvent : UnityEvent<int>
{

}

//摇杆方向模式
public enum EJoystickDirectionType
{
    Direction4,
    Direction8
}

//摇杆操作模式 Direct:按下处即为原点 Fixed:摇杆停在原处 指针在内时按下才开始拖动
public enum EJoystickMoveType
{
    Direct,
    Fixed
}

//摇杆方向 顺序与箭头一致
public enum EJoystickDirection
{
    /// <summary>
    /// Cast to int for moveDirectionEvent: None is 0, and Up through DownRight are 1 to 8.
    /// </summary>
    None,
    Up,
    Down,
    Left,
    Right,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight
}
