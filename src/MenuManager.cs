/*
 * Keeps one Menu open at a time: ShowMenu closes the current menu before opening the given one.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
    public Menu currentMenu;

	public void Start()
    {
        ShowMenu(currentMenu);
    }

    public void ShowMenu(Menu menu)
    {
        if (currentMenu != null) currentMenu.isOpen = false;
        currentMenu = menu;
        currentMenu.isOpen = true;
    }
}
