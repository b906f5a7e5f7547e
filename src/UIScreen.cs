/*
 * Base menu screen that opens and closes by activating its GameObject; BackButtonClicked does
 * nothing unless a subclass overrides it.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour {

    public void OpenScreen() {
        this.gameObject.SetActive(true);
    }

    public void CloseScreen() {
        this.gameObject.SetActive(false);
    }

    public virtual void BackButtonClicked() {

    }

}
