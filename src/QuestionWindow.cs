/*
 * Shows a multiple-choice question card for the current character, with optional text and an
 * optional image loaded from streaming assets or Resources, and reveals the right and wrong
 * answers once one is picked. OpenWindow resets the window, fills in the question and buttons, and
 * flips it in. AnswerClicked plays a sound, marks the answers and shows the close button.
 * CloseButtonClicked hides the window and reports to the game state whether the pick was correct.
 * The window registers itself with the questions manager in Start and starts hidden.
 */
using DG.Tweening;

public class QuestionWindow : UnityEngine.MonoBehaviour
{
    public TMPro.TextMeshProUGUI question;
    public TMPro.TextMeshProUGUI correct_answer;
    public TMPro.TextMeshProUGUI character_playing;
    public SmallCharacterPortrait character_image;
    public UnityEngine.UI.RawImage questionImage;
    public UnityEngine.GameObject window;
    public AnswerButton[] buttons;
    public UnityEngine.GameObject closeButton;
    private QuestionData question_data;
    private bool is_correct;
    private UnityEngine.Rect bounds;
    public UnityEngine.UI.Text debugText;

    private void Awake()
    {
        // The image's original size is kept as the box that every loaded image is fitted into,
        // since ResizeRawImageTexture changes that size later.
        this.bounds = new UnityEngine.Rect(0f, 0f, this.questionImage.rectTransform.rect.width, this.questionImage.rectTransform.rect.height);
    }

    private void Start()
    {
        Game.Manager.questions_manager.questions_ui = this;
        this.window.SetActive(false);
    }

    public void OpenWindow(QuestionData qData)
    {
        Enumerations.eCharacter characterName = Game.Manager.pawn_manager.GetCurrentCharacter().characterName;
        this.ResetEverything();
        this.question_data = qData;
        this.UpdateQuestion(qData);
        this.UpdateButtons(qData.answers);
        this.correct_answer.text = Game.Manager.text_data_controller.GetLocalizedValue("question_window_answer_correct");
        // The pattern matches the literal "{0}" placeholder, which is replaced with the current
        // character's lowercase localized name.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("{0\\}");
        string text = regex.Replace(Game.Manager.text_data_controller.GetLocalizedValue("question_window_char_playing"), Game.Manager.text_data_controller.GetLocalizedValue("name_" + characterName.ToString() + "_lowercase"));
        this.character_playing.text = text;
        this.character_image.SetCharacter(characterName, false);
        this.closeButton.SetActive(false);
        // Starting edge-on at 90 degrees on y and rotating to 0 over 0.2 seconds makes the window
        // flip into view.
        this.window.transform.eulerAngles = new UnityEngine.Vector3(0f, 90f, 0f);
        this.window.SetActive(true);
        this.window.transform.DORotate(new UnityEngine.Vector3(0f, 0f, 0f), 0.2f, DG.Tweening.RotateMode.Fast);
    }

    private void UpdateQuestion(QuestionData q)
    {
        if (q.is_image)
        {
            this.question.text = q.question_text;
            // Empty text leaves the label hidden, as ResetEverything left it.
            if (q.question_text != string.Empty)
            {
                this.question.gameObject.SetActive(true);
            }
            base.StartCoroutine("ILoadQuestionImage");
        }
        else
        {
            this.question.text = q.question_text;
            if (q.question_text != string.Empty)
            {
                this.question.gameObject.SetActive(true);
            }
        }
    }

    private System.Collections.IEnumerator ILoadQuestionImage()
    {
        string imageDirectory = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath + "/QuestionImages/" + Game.Manager.GetSelectedLesson().ToString() + "/", this.question_data.image_path);
        UnityEngine.Texture2D texture = new UnityEngine.Texture2D(2, 2);
        // When the streaming assets path is a URL, the file is fetched with WWW; otherwise the
        // image is read from a Resources folder, whose paths carry no extension, hence the removed
        // ".jpg".
        if (imageDirectory.Contains("://"))
        {
            UnityEngine.WWW www = new UnityEngine.WWW(imageDirectory);
            yield return www;
            www.LoadImageIntoTexture(texture);
            www.Dispose();
        }
        else
        {
            string path = "QuestionImages/" + Game.Manager.GetSelectedLesson().ToString() + "/" + this.question_data.image_path.Replace(".jpg", string.Empty);
            texture = UnityEngine.Resources.Load<UnityEngine.Texture2D>(path);
        }
        this.questionImage.texture = texture;
        this.ResizeRawImageTexture();
        this.questionImage.gameObject.SetActive(true);
    }

    private void ResizeRawImageTexture()
    {
        float finalWidth = 0f;
        float finalHeight = 0f;
        // Fits the image inside the bounds while keeping its aspect: with 400 by 300 bounds and an
        // 800 by 400 texture, the ratio is 2. A height of 300 would need a width of 600, so the
        // width is capped at 400 and the height becomes 200.
        float widthToHeightRatio = (float)this.questionImage.texture.width / this.questionImage.texture.height;
        finalHeight = this.bounds.height;
        finalWidth = finalHeight * widthToHeightRatio;
        if (finalWidth > this.bounds.width)
        {
            finalWidth = this.bounds.width;
            finalHeight = finalWidth / widthToHeightRatio;
        }
        this.questionImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, finalWidth);
        this.questionImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, finalHeight);
    }

    private void UpdateButtons(AnswerData[] answers)
    {
        // Answers beyond the number of buttons are dropped; buttons beyond the answers stay hidden
        // from ResetEverything.
        for (int i = 0; i < answers.Length; i++)
        {
            if (i < this.buttons.Length)
            {
                this.buttons[i].SetButtonData(answers[i]);
            }
        }
    }

    private void ResetEverything()
    {
        for (int i = 0; i < this.buttons.Length; i++)
        {
            this.buttons[i].HideButton();
        }
        this.questionImage.gameObject.SetActive(false);
        this.question.gameObject.SetActive(false);
    }

    public void AnswerClicked(AnswerData answer)
    {
        this.is_correct = answer.is_correct;
        if (this.is_correct)
        {
            Game.Manager.audioManager.CorrectAnswerSFX();
        }
        else
        {
            Game.Manager.audioManager.WrongAnswerSFX();
        }
        this.ShowCorrectAnswer(answer);
        this.closeButton.SetActive(true);
    }

    private void ShowCorrectAnswer(AnswerData answer)
    {
        for (int i = 0; i < this.question_data.answers.Length; i++)
        {
            if (i < this.buttons.Length)
            {
                // Every button is disabled so that no second answer can be picked; correct answers
                // are marked, and the picked one is also marked when it is wrong.
                this.buttons[i].DisableButton();
                if (this.question_data.answers[i].is_correct)
                {
                    this.buttons[i].ButtonInCorrectMode();
                }
                else if (answer == this.question_data.answers[i])
                {
                    this.buttons[i].ButtonInWrongMode();
                }
            }
        }
    }

    public void CloseButtonClicked()
    {
        this.window.SetActive(false);
        Game.Manager.game_state.AfterQuestionAnswered(this.is_correct);
    }
}
