/*
 * Animates a deck card to the centre of the screen, then shows either a question or an event card
 * depending on the questions flag. The card's starting position, rotation and scale are stored in
 * Start and restored after each draw.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DrawCard : MonoBehaviour {

    [Tooltip("Set to this field the highlight gameobject of this deck.")]
    public GameObject highlight;
    [Tooltip("Set this bool to true if this is the questions' deck. Set to false if this is the events deck.")]
    public bool questions;

    private Vector3 initPosition;
    private Vector3 initScale;
    private Vector3 initRotation;
    private Button my_button;

	void Start () {
        initPosition = transform.position;
        initScale = transform.localScale;
        initRotation = transform.eulerAngles;

        my_button = transform.GetComponent<Button>();
        my_button.image.enabled = false;
        highlight.SetActive(false);
	}

    public void DrawCardAnimation()
    {
        my_button.interactable = false;
        highlight.SetActive(false);
        Game.Manager.audioManager.DrawCardSFX();
        // Only the move's completion starts the next step; the shorter rotate and scale tweens
        // finish before it.
        transform.DOMove(Vector3.zero, 0.7f).OnComplete(CardRotate);
        transform.DORotate(Vector3.zero, 0.4f);
        transform.DOScale(Vector3.one, 0.6f);
    }

    private void CardRotate()
    {
        // At 90 degrees on Y the card is edge-on when the question or event window appears.
        transform.DORotate(new Vector3(0f, 90f, 0f), 0.2f).OnComplete(AfterRotate);
    }
    private void AfterRotate()
    {
        EnableCardDraw(false);
        if (questions)
            Game.Manager.questions_manager.ShowAQuestion();
        else
            Game.Manager.eventCards_manager.DrawAnEventCard();
        transform.position = initPosition;
        transform.eulerAngles = initRotation;
        transform.localScale = initScale;
    }

    public void EnableCardDraw(bool enableCard)
    {
        my_button.interactable = enableCard;
        my_button.image.enabled = enableCard;
        // Disabling the draw does not turn the highlight off; DrawCardAnimation hides it itself.
        if (enableCard)
        {
            highlight.SetActive(true);
        }
    }

}
