/*
 * Popup for giving Scott's move points. Start shows one button per character in play, builds the
 * index-to-character table and closes the window. OpenWindow fills the description with Scott's
 * remaining points. ChoosePlayer, GiveNothing or HidePanel then hand control back to the pawn
 * manager or UI manager before closing.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class ChoosePlayerUI : MonoBehaviour {

    private Dictionary<int, Enumerations.eCharacter> characterButtons;

    [Tooltip("Characters' buttons in order to close a button if some character is not in game. DOnt put None button in this list")]
    public List<GameObject> buttons;

    public TextMeshProUGUI descritpion;
    private string localized_descriptionText;


    private void Start() {

        // Every button starts hidden, so only the characters returned by GetCharacterList get a
        // visible one.
        for (int i = 0; i < buttons.Count; ++i) {
            buttons[i].SetActive(false);
        }

        List<Enumerations.eCharacter> c_list = Game.Manager.GetCharacterList();
        for (int i = 0; i < c_list.Count; ++i) {
            int buttonIndex = 0;
            // Maps a character to its fixed button slot; any character without a case, such as
            // Scott, is skipped by continue.
            switch (c_list[i]) {
                case Enumerations.eCharacter.Kelly: buttonIndex = 0; break;
                case Enumerations.eCharacter.Spooky: buttonIndex = 1; break;
                case Enumerations.eCharacter.SilverHorse: buttonIndex = 2; break;
                default: continue;
            }
            // Guards against a buttons list with fewer than three entries.
            if (buttonIndex < buttons.Count) {
                buttons[buttonIndex].SetActive(true);
            }
        }

        // Button index to character; this must match the slot order in the switch above, because
        // ChoosePlayer receives the same index from the button.
        characterButtons = new Dictionary<int, Enumerations.eCharacter>();
        characterButtons.Add(0, Enumerations.eCharacter.Kelly);
        characterButtons.Add(1, Enumerations.eCharacter.Spooky);
        characterButtons.Add(2, Enumerations.eCharacter.SilverHorse);

        localized_descriptionText = Game.Manager.text_data_controller.GetLocalizedValue("scottAbilityPopUp_description");

        this.CloseWindow();
    }

    public void OpenWindow() {
        Game.Manager.ui_manager.ActivateShowScottPopUpButton(false);
        // SetText fills the format placeholder in the localized text with the points Scott still
        // has.
        descritpion.SetText(localized_descriptionText, (Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Scott) as Scott).PointsRemaining());
        this.gameObject.SetActive(true);

    }

    public void CloseWindow() {
        this.gameObject.SetActive(false);

    }

    public void ChoosePlayer(int button) {
        Game.Manager.pawn_manager.ScottGivesMovePoints(characterButtons[button]);
        CloseWindow();
    }

    /// <summary>
    /// Gives no points and moves straight on to the next player's turn.
    /// </summary>
    public void GiveNothing() {
        Game.Manager.pawn_manager.NextPlayersTurn();
        CloseWindow();
    }

    /// <summary>
    /// Closes without choosing and shows the button that reopens this popup, so the choice is
    /// postponed rather than skipped.
    /// </summary>
    public void HidePanel() {
        Game.Manager.ui_manager.ActivateShowScottPopUpButton(true);
        CloseWindow();
    }
}
