/*
 * Holds a list of Tab objects and selects among them: the public SetSelectTab overloads match a
 * tab by reference, list index or GameObject name and pass that test to one private routine. That
 * routine selects the matches, clears the rest and reports each newly selected name through
 * onValueChanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TabGroup : MonoBehaviour
{
    public List<Tab> tabList = new List<Tab>();

    public TabGroupEvent onValueChanged = new TabGroupEvent();

    public void AddTab(Tab tab)
    {
        tabList.Add(tab);
    }

    public void RemoveTab(Tab tab)
    {
        tabList.Remove(tab);
    }

    private void SetSelectTab(System.Func<Tab, int, bool> checkFunc)
    {
        bool isSet = false;
        Tab oldTab = null;

        for (int i = 0; i < tabList.Count; ++i)
        {
            Tab tab = tabList[i];
            // oldTab is read before this iteration clears the tab, so it ends as the last tab that
            // was selected beforehand.
            oldTab = tab.IsSelect ? tab : oldTab;

            if (checkFunc(tab, i) && !tab.IsSelect)
            {
                isSet = true;
                tab.IsSelect = true;

                onValueChanged.Invoke(tab.name);
            }
            else
            {
                tab.IsSelect = false;
            }
        }

        // When nothing new was selected, the previous tab is restored. With A selected, index 5
        // clears every tab and then reselects A without firing the event, and reselecting A
        // behaves the same way.
        if (!isSet && oldTab != null)
        {
            oldTab.IsSelect = true;
        }
    }

    public void SetSelectTab(Tab selectTab)
    {
        SetSelectTab(delegate (Tab tab, int index) {
            return selectTab == tab;
        });
    }

    public void SetSelectTab(int tabIndex)
    {
        SetSelectTab(delegate (Tab tab, int index) {
            return tabIndex == index;
        });
    }

    public void SetSelectTab(string tabName)
    {
        SetSelectTab(delegate (Tab tab, int index) {
            return tab.name == tabName;
        });
    }
}

public class TabGroupEvent : UnityEvent<string>
{

}
