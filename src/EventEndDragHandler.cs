/*
 * Relays the end-drag event to luaFunc as an argument-free call, ignored when luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventEndDragHandler : MonoBehaviour, IEndDragHandler
{
    public LuaFunction luaFunc;

    public void OnEndDrag(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
