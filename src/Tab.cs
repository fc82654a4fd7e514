/*
 * One tab in a TabGroup: IsSelect shows or hides showRoot, clicking clickButton asks the group to
 * select this tab, and TabGroupRoot moves the tab's registration from its old group's list to the
 * new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : MonoBehaviour
{
    public GameObject showRoot;
    public Button clickButton;

    private bool isSelect = false;

    [SerializeField]
    private TabGroup tabGroupRoot;

    public bool IsSelect
    {
        get => isSelect;
        set
        {
            isSelect = value;

            if (showRoot != null)
            {
                showRoot.SetActive(value);
            }
        }
    }

    public TabGroup TabGroupRoot
    {
        get => tabGroupRoot;
        set
        {
            // Unregisters from the old group first, so switching groups through this setter leaves
            // the tab only in the new list; setting null just unregisters it.
            if (tabGroupRoot != null)
            {
                tabGroupRoot.RemoveTab(this);
            }
            
            tabGroupRoot = value;

            if (tabGroupRoot != null)
            {
                tabGroupRoot.AddTab(this);
            }
        }
    }

    private void Awake()
    {
        if (clickButton != null)
        {
            clickButton.onClick.RemoveAllListeners();
            clickButton.onClick.AddListener(delegate ()
            {
                // Clicks on an already selected tab, or on a tab with no group, are ignored.
                if (!isSelect && TabGroupRoot != null)
                {
                    TabGroupRoot.SetSelectTab(this);
                }
            });
        }
    }

    private void OnDestroy()
    {
        if (clickButton != null)
        {
            clickButton.onClick.RemoveAllListeners();
        }
    }
}
