/// <summary>
/// Holds references to the board's pop-ups and info texts and passes calls on to them, registering
/// itself as the game manager's UI manager so other code can reach it. It also re-enables the
/// question and event decks. It runs the sequence in which Spooky may stop an event: first a
/// message with Spooky's stop count, then, on confirm, the spinner, whose result goes to the event
/// cards manager.
/// </summary>
public class UIManager : UnityEngine.MonoBehaviour
{
    [UnityEngine.Tooltip("The text in the UI")]
    public SpinUI spin_window;
    [UnityEngine.Tooltip("The screen that is used to show the results when the game ends")]
    public GameEndWindow gameEnd_window;
    [UnityEngine.Tooltip("The object that contains all pawns's ui cards")]
    public PawnsUI pawnsUI_window;
    [UnityEngine.Tooltip("The pop up that is used to show the event card that the player draw.")]
    public EventCardsUI eventCards_window;
    [UnityEngine.Tooltip("The pop up that is used for scott's ability.(To choose another player to give his remaining movement points)")]
    public ChoosePlayerUI choosePlayer_window;
    [UnityEngine.Tooltip("The ui info text on the board.")]
    public TMPro.TextMeshPro rounds;
    [UnityEngine.Tooltip("The ui info text on the board.")]
    public TMPro.TextMeshPro goldPoints;
    [UnityEngine.Tooltip("The ui info text on the board.")]
    public TMPro.TextMeshPro events;
    [UnityEngine.Tooltip("The ui info text on the board.")]
    public TMPro.TextMeshPro questions;
    [UnityEngine.Tooltip("The pop up that is used to show warning messages.")]
    public WarningMessage wanring_message;
    [UnityEngine.Tooltip("The pop up that is used to show simple messages.")]
    public MessagePopUp simple_message;
    [UnityEngine.Tooltip("The button that is used to show/hide choosePlayer_window.")]
    public UnityEngine.GameObject showScottPopUpBtn;
    [UnityEngine.Tooltip("The blur effect when warning messages and pause menu is on.")]
    public DepthOfFieldFX distance_blur_fx;
    [UnityEngine.Tooltip("The draw card objects(for questions and events) that allow player to click on the decks and draw a card.")]
    public DrawCard q_cards;
    [UnityEngine.Tooltip("The draw card objects(for questions and events) that allow player to click on the decks and draw a card.")]
    public DrawCard e_cards;
    [UnityEngine.Tooltip("The manager responsible for the fx of the gold points.")]
    public GoldPointFxManager goldPointFx;
    [UnityEngine.Tooltip("The pop up that is used to show the instructions.")]
    public InGameInstructions ingame_instuction;
    private void Awake()
    {
        // Done in Awake so the reference is set before other objects' Start methods use it.
        Game.Manager.ui_manager = this;
    }
    private void Start()
    {
        // The blur effect is taken from the main camera, overriding whatever was set in the
        // inspector.
        distance_blur_fx = UnityEngine.Camera.main.GetComponent<DepthOfFieldFX>();
    }
    public void EnableQuestionCards()
    {
        this.q_cards.EnableCardDraw(true);
        // After draws are enabled, the questions manager checks whether the deck display should be
        // removed; the event version below does the same with its own manager.
        Game.Manager.questions_manager.CheckToRemoveQuestionDeckUI();
    }
    public void EnableEventCards()
    {
        this.e_cards.EnableCardDraw(true);
        Game.Manager.eventCards_manager.CheckToRemoveEventDeckUI();
    }

    public void UpdateRoundsText(string updatedText)
    {
        this.rounds.text = updatedText;
    }
    public void UpdateQuestionsText(string updatedText)
    {
        this.questions.text = updatedText;
    }
    public void UpdateEventsText(string updatedText)
    {
        this.events.text = updatedText;
    }
    public void UpdateGoldPointsText(string updatedText)
    {
        this.goldPoints.text = updatedText;
    }

    public void OpenStopEventWindow()
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("{0\\}");
        // The "{0}" placeholder in the localized message is replaced with the count from
        // StopEventsNumber; the looked-up character is cast to Spooky.
        string msg = regex.Replace(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_spookyCanStopEvent"), (Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Spooky) as Spooky).StopEventsNumber().ToString());
        this.simple_message.ShowMessage(msg, CloseStopEventWindow);
    }

    public void CloseStopEventWindow()
    {
        // This is passed as the message's confirm action, so the spinner opens only after the
        // player acknowledges the message.
        Game.Manager.ui_manager.spin_window.OpenWindow(Game.Manager.eventCards_manager.CheckIfSpookyStoppedEvent);
    }

    public void ActivateShowScottPopUpButton(bool activate)
    {
        this.showScottPopUpBtn.SetActive(activate);
    }
}
