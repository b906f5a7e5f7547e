/*
 * Intro menu screen: play opens the lessons screen and info opens the instructions screen.
 */
using UnityEngine;

public class IntroScreen : UIScreen {

    public void PlayBtnClicked() {
        Game.Manager.uiScreens_controller.OpenLessonsScreen();
    }

    public void InfoBtnClicked() {
        Game.Manager.uiScreens_controller.OpenInstructionsScreen();
    }
}
