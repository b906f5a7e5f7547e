/*
 * Shows numbered instruction windows that the player can opt out of. Awake sizes the game
 * manager's per-instruction flags, ShowInstruction opens a window unless its flag is set, and
 * CloseInstruction hides the window and runs the callback that ShowInstruction stored.
 */
using UnityEngine;
using UnityEngine.Events;
public class InGameInstructions : MonoBehaviour {

    public GameObject[] instructionWindows;

    private int cur_instruction;
    private UnityEngine.Events.UnityAction callback_onClose;

    private void Awake() {
        Game.Manager.InitInGameInstructionsSettings(instructionWindows.Length);
    }


    public void ShowInstruction(int instruction_index, UnityAction callback = null) {

        cur_instruction = instruction_index;
        callback_onClose = callback;

        // A suppressed instruction still goes through CloseInstruction, so the caller's callback
        // runs as if the window had been dismissed.
        if (Game.Manager.dontShowInstruction[cur_instruction] == true) {
            this.CloseInstruction();
            return;
        }

        instructionWindows[cur_instruction].SetActive(true);

        // Showing instruction index 2 also plays the hurry-up sound.
        if (cur_instruction == 2) {
            Game.Manager.audioManager.HurryUpSFX();
        }
    }

    public void DontShowAgain() {
        Game.Manager.dontShowInstruction[cur_instruction] = true;
    }

    public void CloseInstruction() {

        instructionWindows[cur_instruction].SetActive(false);

        if (callback_onClose != null) {
            callback_onClose();
        }
    }
}
