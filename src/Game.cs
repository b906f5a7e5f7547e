/*
 * A persistent singleton that holds references to the scene managers, loads the menu and game
 * scenes, and keeps the chosen lesson, difficulty and characters between them. Other components
 * register themselves into its fields. Each time scene 2 loads, the event card manager is
 * recreated, and the selections are reset when game_scene is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour {

    public static Game Manager = null;

    [HideInInspector]
    public BoardTiles board;
    [HideInInspector]
    public QuestionsManager questions_manager;
    [HideInInspector]
    public PawnManager pawn_manager;
    [HideInInspector]
    public GameState game_state;
    [HideInInspector]
    public UIManager ui_manager;
    [HideInInspector]
    public AudioManager audioManager;
    public TextDataController text_data_controller;
    public EventCardsManager eventCards_manager;
    public LessonsLoader lessons_manager;
    private int current_scene;

    [Tooltip("Run game through game scene")]
    public bool game_scene;
    [Tooltip("Select language")]
    public Enumerations.eLanguage language;
    [HideInInspector]
    public bool[] dontShowInstruction;

    public UIScreensController uiScreens_controller;

    private int lesson;
    private Enumerations.eDifficulty game_difficulty;
    private List<Enumerations.eCharacter> game_characters;

    void Awake()
    {
        // persistent singleton implementation
        if (Manager == null)
        {
            // The first instance is kept across scene loads and switches to full screen at the
            // last entry of Screen.resolutions.
            Manager = this;
            DontDestroyOnLoad(this.gameObject);
            Resolution[] resolutions = Screen.resolutions;
            Resolution screenResolution = resolutions[resolutions.Length - 1];
            Screen.SetResolution(screenResolution.width, screenResolution.height, true);
        }
        // subsequent GameManagers are destroyed
        else if (Manager != this)
        {
            // Any later instance is destroyed, so Manager keeps pointing at the first one.
            Destroy(this.gameObject);
        }
    }

    /*------------------ GOING TO DIFFERENT SCENES ------------------*/
    public void GoToGameScene()
    {
        UnpauseGame();
        audioManager.StopSFX();
        audioManager.StartMusic();
        // current_scene stays 0 until one of these loaders runs, and RestartGame relies on that
        // value.
        current_scene = 2;
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
    public void GoToMenuScene()
    {
        UnpauseGame();
        audioManager.StopSFX();
        audioManager.StartMusic();
        current_scene = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    /*------------------ END GOING TO DIFFERENT SCENES ------------------*/
    private void OnLevelFinishedLoading(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode){
        // Build index 2 is the game scene that GoToGameScene loads.
        if (scene.buildIndex == 2)
            StartGame();
    }
    private void StartGame()
    {
        //before reaching game scene, set selected lesson, select first time difficulty as easy and default characters
        if (game_scene)
        {
            // With game_scene set, these defaults replace the menu choices each time the game
            // scene loads.
            lesson = 1;
            game_difficulty = Enumerations.eDifficulty.easy;
            game_characters = new List<Enumerations.eCharacter>();
            game_characters.Add(Enumerations.eCharacter.Spooky);
            game_characters.Add(Enumerations.eCharacter.Kelly);
            game_characters.Add(Enumerations.eCharacter.Scott);
            game_characters.Add(Enumerations.eCharacter.SilverHorse);
        }
        //initialize event cards
        eventCards_manager = new EventCardsManager();
    }

    //listeners called from buttons on menu
    //listener to launch the game with selected lesson
    public void LessonChosen(int lesson_id)
    {
        lesson = lesson_id;
        uiScreens_controller.OpenPlayerSelectionScreen();
    }
    public int GetSelectedLesson()
    {
        return lesson;
    }

    //listener setting the selected game difficulty
    public void DifficultyChosen(Enumerations.eDifficulty diff)
    {
        game_difficulty = diff;
    }

    void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    //listener setting the selected players
    public void PlayersChosen(List<Enumerations.eCharacter> characters_selected)
    {
        game_characters = characters_selected;
    }

    public int GetMaxRounds()
    {
        // Rounds per game are 10 on easy, 9 on normal and 8 for any other value.
        switch (game_difficulty)
        {
            case Enumerations.eDifficulty.easy:
                return 10;
            case Enumerations.eDifficulty.normal:
                return 9;
            default:
                return 8;
        }
    }

    public List<Enumerations.eCharacter> GetCharacterList()
    {
        return game_characters;
    }


    //win lose listeners
    public void WonGameLessonCompleted(bool bigWin)
    {
        lessons_manager.SaveLessonState(lesson, bigWin);
    }
    public bool CompletedAllLessonsBigWin()
    {
        return lessons_manager.AllLessonsCompletedBigWins();
    }

    //other buttons listeners
    public void PauseGame()
    {
        // A zero time scale also stops Invoke calls and other scaled-time timers.
        Time.timeScale = 0;
    }
    public void UnpauseGame()
    {
        Time.timeScale = 1;
    }
    public void ExitGame()
    {
        UnityEngine.Application.Quit();
    }
    public void RestartGame()
    {
        UnpauseGame();
        // current_scene 0 means no scene change has happened yet, so the menu is loaded; any other
        // value reloads the game scene.
        if (current_scene == 0)
        {
            GoToMenuScene();
        }
        else
        {
            GoToGameScene();
        }
    }

    public void InitInGameInstructionsSettings(int numberOfInstructions)
    {
        // The array is replaced only when its length changes, so existing flags survive repeated
        // calls with the same count. A new array starts with every flag false.
        if(dontShowInstruction.Length != numberOfInstructions)
            dontShowInstruction = new bool[numberOfInstructions];
    }
    
}
