/*
 * A toggle button: each HighlightButton call flips highlighted and shows or hides the check
 * object, while a click only plays the sound.
 */
using UnityEngine;

public class CheckBtn : GenericButton {

    public GameObject check;

    private bool highlighted;

    protected override void OnButtonClicked() {

        PlayOnClickSound();

    }

    public override void HighlightButton() {

        highlighted = !highlighted;
        check.SetActive(highlighted);

    }

}
