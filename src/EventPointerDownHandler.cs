/*
 * Invokes luaFunc with no arguments when a pointer presses on this object, unless luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventPointerDownHandler : MonoBehaviour, IPointerDownHandler
{
    public LuaFunction luaFunc;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
