/*
 * Switches between the menu screens. Start registers this controller on the game manager, closes
 * every screen, builds the back-navigation table and opens screen 0. OpenScreen closes the current
 * screen before opening the requested one, and GoBack follows the table. Indices are fixed: 0 main
 * menu, 1 instructions, 2 lessons, 3 player selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreensController : MonoBehaviour {

    [Tooltip("A list with all the ui screens of the intro menu")]
    public List<UIScreen> uiScreens;

    /// <summary>
    /// Starts at 0, matching the screen Start opens directly; calling OpenScreen(0) there would
    /// return early because the id equals cur_screen.
    /// </summary>
    private int cur_screen;
    private Dictionary<int, int> back_screens;

	private void Start () {

        Game.Manager.uiScreens_controller = this;

        for (int i = 0; i < uiScreens.Count; i++)
            uiScreens[i].CloseScreen();

        back_screens = new Dictionary<int, int>();
        // Maps each screen to its back target: instructions and lessons lead to the main menu,
        // player selection leads to lessons, and the main menu maps to itself, so GoBack there
        // does nothing.
        back_screens.Add(0, 0);
        back_screens.Add(1, 0);
        back_screens.Add(2, 0);
        back_screens.Add(3, 2);

        uiScreens[0].OpenScreen();
	}

    public void OpenMainMenu() {
        this.OpenScreen(0);
    }

    public void OpenInstructionsScreen() {
        this.OpenScreen(1);
    }

    public void OpenLessonsScreen() {
        this.OpenScreen(2);
    }

    public void OpenPlayerSelectionScreen() {
        this.OpenScreen(3);
    }

    private void CloseCurrentScreen() {

        if(uiScreens != null) { 
            if(uiScreens.Count > 0) {
                uiScreens[cur_screen].CloseScreen();
            }
        }
    }

    public void OpenScreen(int screen_id) {
        if (screen_id == cur_screen)
            return;

        this.CloseCurrentScreen();
        cur_screen = screen_id;
        uiScreens[screen_id].OpenScreen();
    }

    public PlayerSelectionUI GetPlayerSelectionScreen() {
        // Returns null if the screen at index 3 is not a PlayerSelectionUI.
        return uiScreens[3] as PlayerSelectionUI;
    }

    public void GoBack() {
        this.OpenScreen(back_screens[cur_screen]);        
    }
}
