/*
 * Hides a deck object once its deck runs out. While enabled, it listens for the questions or
 * events "finished" event chosen by questions_deck, and OnFinished deactivates the object.
 */
using UnityEngine;

public class CardDeckUI : MonoBehaviour {

    [Tooltip("this bool should be true if this deck repsresents the questions' deck and false if it represents the events' deck")]
    public bool questions_deck;

    private string event_string;

    private void OnFinished() {
        this.gameObject.SetActive(false);
    }

    private void OnEnable() {

        if (questions_deck)
            event_string = "QuestionsCards_Finished";
        else
            event_string = "EventCards_Finished";

        EventManager.StartListening(event_string, OnFinished);
    }

    private void OnDisable() {

        // The name is chosen again here so the same event that OnEnable subscribed to is the one
        // unsubscribed.
        if (questions_deck)
            event_string = "QuestionsCards_Finished";
        else
            event_string = "EventCards_Finished";

        EventManager.StopListening(event_string, OnFinished);
    }

}
