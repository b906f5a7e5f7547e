/*
 * Binds one answer to a button. SetButtonData shows the answer text, resets the button's look and
 * activates it, and a click forwards the stored answer to the questions UI. The two mode methods
 * then reveal a correct or wrong check sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerButton : GenericButton {

    protected AnswerData answer_data;

    public Sprite correctCheck;
    public Sprite wrongCheck;
    [Tooltip("The image that shows if the answer is correct(has the correctCheck sprite) or wrong(has the wrongCheck sprite)")]
    public Image check_image;

    #region Button_Controller
    /// <summary>
    /// Restores the white tint, makes the button interactable and hides the check, so nothing from
    /// an earlier SetButtonData call stays visible.
    /// </summary>
    public void SetButtonData(AnswerData data) {

        answer_data = data;

        my_text.text = data.answer_text;

        my_button.image.color = Color.white;

        this.EnableButton();

        check_image.enabled = false;

        this.gameObject.SetActive(true);

    }

	protected override void OnButtonClicked() {
        PlayOnClickSound();
        Game.Manager.questions_manager.questions_ui.AnswerClicked(answer_data);

    }

    public void ButtonInCorrectMode() {

        check_image.sprite = correctCheck;
        check_image.enabled = true;
    }

    public void ButtonInWrongMode() {

        check_image.sprite = wrongCheck;
        check_image.enabled = true;

    }
    #endregion

}
