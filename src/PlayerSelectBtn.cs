/*
 * Character toggle on the player selection screen. Spooky starts selected and the others start
 * unchecked. Each click flips selected, updates the check and reports the character and its new
 * state to PlayerSelectionUI.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerSelectBtn : GenericButton {

    [Tooltip("Select which character this button represents")]
    public Enumerations.eCharacter character_represented;

    private bool selected;

    public GameObject check;

    private void Start() {
        // This must agree with PlayerSelectionUI, whose table also starts with only Spooky in the
        // game.
        selected = (character_represented == Enumerations.eCharacter.Spooky);
        if (character_represented != Enumerations.eCharacter.Spooky)
            this.UnHighlightButton();

    }

    protected override void OnButtonClicked() {

        this.PlayOnClickSound();

        if (selected) {
            this.UnHighlightButton();
            selected = false;
        } else {
            this.HighlightButton();
            selected = true;
        }

        Game.Manager.uiScreens_controller.GetPlayerSelectionScreen().PlayerBtnClicked(character_represented, selected);

    }

    public override void HighlightButton() {

        check.SetActive(true);

    }

    public override void UnHighlightButton() {

        check.SetActive(false);

    }
}
