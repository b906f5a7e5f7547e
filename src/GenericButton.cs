/*
 * Base class for the game's buttons. It caches the optional child "Text" label and the required
 * Button, and subscribes OnButtonClicked to the Button's onClick while enabled. Subclasses
 * override the click, sound and highlight behaviour and share the enable, disable and hide
 * helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(Button))]
public class GenericButton : MonoBehaviour {

    protected TextMeshProUGUI my_text;
    protected Button my_button;

	// Use this for initialization
	private void Awake () {
        // The label is optional; a button without a child named "Text" keeps my_text null.
        Transform my_text_t = transform.FindChild("Text");

        if(my_text_t != null) {

            my_text = my_text_t.GetComponent<TextMeshProUGUI>();
        }
    }

    protected virtual void OnButtonClicked() {
        this.PlayOnClickSound();
    }

    protected virtual void PlayOnClickSound() {

        Game.Manager.audioManager.ButtonPressedSFX();
    }

    public void DisableButton() {

        my_button.interactable = false;
    }

    public void EnableButton() {

        my_button.interactable = true;
    }

    public void HideButton() {

        this.gameObject.SetActive(false);
    }

    public virtual void HighlightButton() {

        // Uses the Button's pressed tint as the highlight look, and UnHighlightButton restores its
        // normal tint.
        my_button.image.color = my_button.colors.pressedColor;
    }

    public virtual void UnHighlightButton() {
        my_button.image.color =my_button.colors.normalColor;
    }


    #region Generic_Button_Methods
    protected void OnEnable() {

        // Cached on the first enable; RequireComponent on the class makes sure a Button is present
        // to find.
        if(my_button == null) {
            my_button = this.GetComponent<Button>();
        }

        // Paired with RemoveListener in OnDisable, so enabling the button again after a disable
        // does not register the handler twice.
        my_button.onClick.AddListener(OnButtonClicked);
    }

    protected void OnDisable() {
        my_button.onClick.RemoveListener(OnButtonClicked);
    }

    protected void OnDestroy() {
        my_button.onClick.RemoveListener(OnButtonClicked);
    }
    #endregion
}
