/*
 * Invokes luaFunc with no arguments when this object is clicked; a null luaFunc makes clicks do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;

public class EventPointerClickHandler : MonoBehaviour, IPointerClickHandler
{
    public LuaFunction luaFunc;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (luaFunc != null)
        {
            luaFunc.Call();
        }
    }
}
