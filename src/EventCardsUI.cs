/*
 * Shows an event card. OpenWindow fills the title, description and effect from localization keys
 * built from the card key, sets the image, and flips the card in with a DOTween rotation whose
 * completion plays the event sound. CardSeen starts the event phase and closes the card.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class EventCardsUI : MonoBehaviour {

    public TextMeshProUGUI description;
    public TextMeshProUGUI title;
    public TextMeshProUGUI effect;
    public UnityEngine.UI.Image background;

    private AudioClip sound;

    private void Start() {
        this.CloseWindow();
    }

    public void CloseWindow() {
        this.gameObject.SetActive(false);
    }

    public void OpenWindow(string card_text_key, Sprite event_image,AudioClip eventSFX) {

        // For a key "storm" the lookups are "event_storm_description", "event_storm_title" and
        // "event_storm_effect".
        description.text = Game.Manager.text_data_controller.GetLocalizedValue("event_" + card_text_key + "_description");
        title.text = Game.Manager.text_data_controller.GetLocalizedValue("event_" + card_text_key + "_title").ToUpper();
        effect.text = Game.Manager.text_data_controller.GetLocalizedValue("event_" + card_text_key + "_effect").ToUpper();

        background.sprite = event_image;

        // The card starts edge-on at 90 degrees on Y, so the 0.2-second rotation back to 0 looks
        // like it turning face up.
        this.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        this.gameObject.SetActive(true);
        // Stored so that OnRotateStop can play it when the flip ends.
        sound = eventSFX;
        this.transform.DORotate(new Vector3(0f, 0f, 0f), 0.2f).OnComplete(OnRotateStop);

    }

    private void OnRotateStop() {
        Game.Manager.audioManager.PlayEventSound(sound);
    }

    public void CardSeen() {
        Game.Manager.eventCards_manager.StartEventPhase();
        this.CloseWindow();
    }
}
