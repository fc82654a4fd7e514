/*
 * Calls luaFunc without arguments on every drag event this object receives; skipped while luaFunc
 * is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventDragHandler : MonoBehaviour, IDragHandler
{
    public LuaFunction luaFunc;

    public void OnDrag(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
