/*
 * Invokes luaFunc with no arguments when a pointer enters this object, unless luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventPointerEnterHandler : MonoBehaviour, IPointerEnterHandler
{
    public LuaFunction luaFunc;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
