/*
 * Invokes luaFunc with no arguments when a pointer leaves this object, unless luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventPointerExitHandler : MonoBehaviour, IPointerExitHandler
{
    public LuaFunction luaFunc;

    public void OnPointerExit(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
