/*
 * Collects the game setup choices: which characters are in the game, starting with only Spooky,
 * and the difficulty, starting at easy with the first difficulty button highlighted. Buttons
 * report their changes here, and StartGameBtnClicked sends the difficulty and players to the game
 * manager and loads the game scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectionUI : UIScreen {

    private Dictionary<Enumerations.eCharacter, bool> characters_ingame;
    private Enumerations.eDifficulty chosen_difficulty;

    public List<GenericButton> difficultyButtons; 

    private void Start() {

        characters_ingame = new Dictionary<Enumerations.eCharacter, bool>();
        characters_ingame.Add(Enumerations.eCharacter.Kelly, false);
        characters_ingame.Add(Enumerations.eCharacter.Spooky, true);
        characters_ingame.Add(Enumerations.eCharacter.Scott, false);
        characters_ingame.Add(Enumerations.eCharacter.SilverHorse, false);

        this.UnhighlightDiffBtns();
        // Assumes difficultyButtons[0] is the easy button, since easy is set as chosen without
        // checking it.
        difficultyButtons[0].HighlightButton();
        chosen_difficulty = Enumerations.eDifficulty.easy;
    }

    public void DifficultyBtnClicked(DifficultyBtn difficultyBtn) {
        chosen_difficulty = difficultyBtn.difficulty;
        this.UnhighlightDiffBtns();

        difficultyBtn.HighlightButton();
    }

    private void UnhighlightDiffBtns() {

        if (difficultyButtons != null) {
            for (int i = 0; i < difficultyButtons.Count; i++)
                difficultyButtons[i].UnHighlightButton();
        }
    }

    public void StartGameBtnClicked() {

        Game.Manager.DifficultyChosen(chosen_difficulty);

        List<Enumerations.eCharacter> chars = new List<Enumerations.eCharacter>();

        // Gathers every character flagged true; for example, with Spooky and Kelly checked the
        // list has two entries.
        foreach (KeyValuePair<Enumerations.eCharacter, bool> pair in characters_ingame) {
            if (pair.Value == true)
                chars.Add(pair.Key);
        }
        // With no character chosen, nothing further happens, although DifficultyChosen has already
        // been sent.
        if (chars.Count == 0)
            return;

        Game.Manager.PlayersChosen(chars);
        Game.Manager.GoToGameScene();
    }

    public void PlayerBtnClicked(Enumerations.eCharacter character, bool ingame) {

        // A character missing from the table is ignored rather than added.
        if (characters_ingame.ContainsKey(character))
            characters_ingame[character] = ingame;
    }

    public override void BackButtonClicked() {
        Game.Manager.uiScreens_controller.OpenLessonsScreen();
    }
}
