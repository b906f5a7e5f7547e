/*
 * Instructions screen whose play button moves on to the lessons screen.
 */
using UnityEngine;

public class InstructionsScreen : UIScreen {

    public void PlayBtnCliked() {
        Game.Manager.uiScreens_controller.OpenLessonsScreen();
    }
}
