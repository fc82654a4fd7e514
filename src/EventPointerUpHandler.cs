/*
 * Invokes luaFunc with no arguments when a press that began on this object is released, unless
 * luaFunc is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventPointerUpHandler : MonoBehaviour, IPointerUpHandler
{
    public LuaFunction luaFunc;

    public void OnPointerUp(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
