/*
 * A difficulty option. A click reports this button to the player selection screen, which
 * unhighlights every difficulty button and then highlights this one, so the check marks the single
 * chosen difficulty.
 */
using UnityEngine;

public class DifficultyBtn : GenericButton {

    [Tooltip("Select which difficulty this button represents")]
    public Enumerations.eDifficulty difficulty;

    public GameObject check;

    protected override void OnButtonClicked() {

        this.PlayOnClickSound();
        Game.Manager.uiScreens_controller.GetPlayerSelectionScreen().DifficultyBtnClicked(this);
    }

    public override void HighlightButton() {
        check.SetActive(true);
    }

    public override void UnHighlightButton() {
        check.SetActive(false);
    }
}
