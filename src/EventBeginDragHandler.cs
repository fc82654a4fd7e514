/*
 * Forwards Unity's begin-drag event to luaFunc, calling it without arguments; does nothing while
 * luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventBeginDragHandler : MonoBehaviour, IBeginDragHandler
{
    public LuaFunction luaFunc;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
