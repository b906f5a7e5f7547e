/*
 * End-of-game summary panel. Start clears the texts, finds the four MVP portraits by child path,
 * hides them and deactivates the window. Lose shows rounds and answer counts on the lose
 * background. Win adds gold points and lists the MVPs with their portraits, then picks titles and
 * sound for an all-lessons big win, a big win or a plain win. All values arrive already formatted
 * as strings.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class GameEndWindow : MonoBehaviour {

    public Sprite loseBackground;
    public Sprite winBackground;
    public Sprite bigWinBackground;

    public UnityEngine.UI.Image background_image;

    public TextMeshProUGUI playerStats;
    public TextMeshProUGUI mvpPlayers;
    public TextMeshProUGUI most_correct_answers;

    public GameObject allBigWins;
    public GameObject lostTitles;
    public GameObject winTitles;
    public GameObject bigWinTitles;



    /// <summary>
    /// Maps each character to the portrait shown when it is an MVP; filled in Start and needed by
    /// Win.
    /// </summary>
    private Dictionary<Enumerations.eCharacter, GameObject> mvp_portraits;

    private void Start() {
        mvpPlayers.text = string.Empty;
        most_correct_answers.text = string.Empty;
        playerStats.text = string.Empty;

        mvp_portraits = new Dictionary<Enumerations.eCharacter, GameObject>();
        // These paths must match the child hierarchy; if a child is missing, FindChild returns
        // null and reading gameObject throws.
        GameObject go = transform.FindChild("MVPStats/MVPImages/Kelly").gameObject;
        mvp_portraits.Add(Enumerations.eCharacter.Kelly, go);
        go.SetActive(false);
        go = transform.FindChild("MVPStats/MVPImages/Scott").gameObject;
        mvp_portraits.Add(Enumerations.eCharacter.Scott, go);
        go.SetActive(false);
        go = transform.FindChild("MVPStats/MVPImages/SilverHorse").gameObject;
        mvp_portraits.Add(Enumerations.eCharacter.SilverHorse, go);
        go.SetActive(false);
        go = transform.FindChild("MVPStats/MVPImages/Spooky").gameObject;
        mvp_portraits.Add(Enumerations.eCharacter.Spooky, go);
        go.SetActive(false);

        // The window stays hidden until Lose or Win activates it.
        this.gameObject.SetActive(false);
    }

    public void Lose(string rounds, string correctAnswers, string incorrectAnswers) {
        Game.Manager.audioManager.LoseSFX();
        background_image.sprite = loseBackground;

        // Each "label: value" line is joined with TextMeshPro's <br> tag, and the labels come from
        // localization.
        string text = Game.Manager.text_data_controller.GetLocalizedValue("end_window_rounds") + ": " + rounds;
        
        text += "<br>"+ Game.Manager.text_data_controller.GetLocalizedValue("end_window_correctAnswers") + ": " + correctAnswers;
        text += "<br>"+ Game.Manager.text_data_controller.GetLocalizedValue("end_window_incorrectAnswers") + ": " + incorrectAnswers;
        text += "<br>" +Game.Manager.text_data_controller.GetLocalizedValue("end_window_lostComment");

        playerStats.text = text;

        lostTitles.SetActive(true);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// mvps must hold at least one entry, because its first element is read without a check.
    /// </summary>
    public void Win(string rounds, string correctAnswers, string incorrectAnswers, string goldPoints, bool bigWin, List<CharacterBehaviour> mvps) {

        background_image.sprite = bigWin ? bigWinBackground : winBackground;

        string text = Game.Manager.text_data_controller.GetLocalizedValue("end_window_goldPoints") + ": " + goldPoints;
        text += "<br>" + Game.Manager.text_data_controller.GetLocalizedValue("end_window_rounds") + ": " + rounds;
        text += "<br>" + Game.Manager.text_data_controller.GetLocalizedValue("end_window_correctAnswers") + ": " + correctAnswers;
        text += "<br>" + Game.Manager.text_data_controller.GetLocalizedValue("end_window_incorrectAnswers") + ": " + incorrectAnswers;

        playerStats.text = text;

        text = Game.Manager.text_data_controller.GetLocalizedValue("end_window_mvpPlayers") + ": ";
        // The first name is added without a separator and the rest are prefixed with ", ", giving
        // for example "Kelly, Spooky"; each listed character's portrait is shown.
        text += mvps[0].characterName.ToString();
        mvp_portraits[mvps[0].characterName].SetActive(true);
        for (int i = 1; i < mvps.Count; i++) {
            text +=", "+ mvps[i].characterName.ToString();
            mvp_portraits[mvps[i].characterName].SetActive(true);
        }
        mvpPlayers.text = text;

        // Shows the first MVP's correct answer count in parentheses, followed directly by the
        // localized suffix.
        most_correct_answers.text = "(" + mvps[0].correct_answers.ToString()+ Game.Manager.text_data_controller.GetLocalizedValue("end_window_mvpCorrectAnswers") + ")";
        
        // Checked before bigWin: when every lesson has a big win, the all-big-wins overlay and its
        // sound take priority, still using the big-win titles.
        if (Game.Manager.CompletedAllLessonsBigWin()) {
            bigWinTitles.SetActive(true);
            allBigWins.SetActive(true);
            Game.Manager.audioManager.AllBigWinsSFX();
        } else if (bigWin) {
            Game.Manager.audioManager.BigWinSFX();
            bigWinTitles.SetActive(true);
        } else {
            Game.Manager.audioManager.SmallWinSFX();
            winTitles.SetActive(true);
        }

         this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides only the overlay and leaves the rest of the window shown.
    /// </summary>
    public void CloseAllBigWinWindow() {
        allBigWins.SetActive(false);
    }
}
