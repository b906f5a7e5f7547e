// The scenes and prefabs, built in code with the game's own components as a designer would lay
// them out: every field the scripts read is wired and each button calls the method it would pick.
// Art is not part of the project: sprites and sounds are blank placeholders named after a path.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Registers five scenes and seven prefabs with Engine as builder callbacks, along with the wheel
/// shader name. Each builder creates GameObjects through the small helpers below, then assigns the
/// game scripts' public fields and button listeners directly. The logo scene creates the Game
/// object that holds the text, lessons and audio; when Register receives designerStart, the game
/// scene creates it instead. The designer_start flag is cleared after the first game build, so
/// later loads of that scene do not add a second Game. Pieces such as the blurred main camera, the
/// warning message, portraits, answer buttons and question images come from helpers shared between
/// scenes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Questions and Wheel are the scene indices that Program.Start also uses; TileCount sets both
    /// BoardTiles.tiles_number and the number of tile objects BuildGame creates.
    /// </summary>
    public const int Questions = 3, Wheel = 4, TileCount = 26;
    /// <summary>
    /// The same string is registered as a shader here and requested from the material factory in
    /// BuildWheel.
    /// </summary>
    public const string WheelShader = "Hidden/Example/Motion Amount";
    /// <summary>
    /// Order of the player-selection buttons and of the end window's MVP images; each entry must
    /// match an eCharacter name, because BuildMenu parses it with Enum.Parse.
    /// </summary>
    static readonly string[] CharacterNames = { "Kelly", "Scott", "Spooky", "SilverHorse" };
    /// <summary>
    /// Set by Register and read and cleared by BuildGame.
    /// </summary>
    static bool designer_start;

    // With designerStart, the game scene also holds the Game object, with game_scene on.
    public static void Register(bool designerStart)
    {
        designer_start = designerStart;
        Engine.RegisterScene(0, "logo", BuildLogo);
        Engine.RegisterScene(1, "menu", BuildMenu);
        Engine.RegisterScene(2, "game", BuildGame);
        Engine.RegisterScene(Questions, "questions", BuildQuestionTester);
        Engine.RegisterScene(Wheel, "wheel", BuildWheel);
        // Prefabs are registered as delegates, so no prefab object is created during registration.
        Engine.RegisterPrefab("Characters/Kelly", () => Character<Kelly>(Enumerations.eCharacter.Kelly));
        Engine.RegisterPrefab("Characters/Scott", () => Character<Scott>(Enumerations.eCharacter.Scott));
        Engine.RegisterPrefab("Characters/Spooky", () => Character<Spooky>(Enumerations.eCharacter.Spooky));
        Engine.RegisterPrefab("Characters/SilverHorse", () => Character<SilverHorse>(Enumerations.eCharacter.SilverHorse));
        Engine.RegisterPrefab("Particles/RatTransform", () => Particle("RatTransform"));
        Engine.RegisterPrefab("Particles/BananaLoss", () => Particle("BananaLoss"));
        // Unlike the other two particle prefabs, BananaGain carries only MoveThenDie, with no
        // ParticleSystem.
        Engine.RegisterPrefab("Particles/BananaGain", () => Add<MoveThenDie>(Node("BananaGain", null)).gameObject);
        Engine.RegisterShader(WheelShader);
    }

    /*------------------ HELPERS ------------------*/
    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, bool ui = false)
    {
        // UI nodes get a RectTransform, which the rectTransform sizing in QuestionImage relies on.
        GameObject g = new GameObject(name, ui ? typeof(RectTransform) : typeof(Transform));
        // The parent is set before localPosition, so x and y are relative to the parent; a root
        // node sits at world position (x, y, 0).
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject UI(string name, GameObject parent, float x = 0, float y = 0) { return Node(name, parent, x, y, true); }

    static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

    static Sprite Art(string path) { return Resources.Load<Sprite>(path); }

    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    /// <summary>
    /// With a key, GetLocalizedText holds that key; without one, the text is left empty here.
    /// </summary>
    static TextMeshProUGUI Label(string name, GameObject parent, string key = null, float x = 0, float y = 0)
    {
        GameObject g = UI(name, parent, x, y);
        TextMeshProUGUI text = Add<TextMeshProUGUI>(g);
        if (key != null) Add<GetLocalizedText>(g).key = key;
        return text;
    }

    /// <summary>
    /// Every button gets an Image, a Button and a child label named "Text". A null onClick adds no
    /// listener, which is the case for the warning and message buttons and for decks, whose
    /// listener is added once the DrawCard exists.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick, string key = null, float x = 0, float y = 0)
    {
        GameObject g = UI(name, parent, x, y);
        Add<Image>(g);
        Button button = Add<Button>(g);
        if (onClick != null) button.onClick.AddListener(onClick);
        Label("Text", g, key);
        return button;
    }

    /// <summary>
    /// The script component T sits on the same object as the Button, with no listener added here.
    /// </summary>
    static T Btn<T>(string name, GameObject parent, string key = null) where T : Component
    {
        return Add<T>(Btn(name, parent, null, key).gameObject);
    }

    /// <summary>
    /// Loads the sprite from "UI/" plus the object name, so Mark("Check", ...) loads "UI/Check".
    /// </summary>
    static GameObject Mark(string name, GameObject parent)
    {
        GameObject g = UI(name, parent);
        Add<Image>(g).sprite = Art("UI/" + name);
        return g;
    }

    /// <summary>
    /// The camera gets a fresh PostProcessingProfile; the returned DepthOfFieldFX is handed to the
    /// warning, the pause menu and UIManager in each scene.
    /// </summary>
    static DepthOfFieldFX MainCamera()
    {
        GameObject camera = Node("Main Camera", null, 0, 0);
        Add<Camera>(camera);
        Add<PostProcessingBehaviour>(camera).profile = new PostProcessingProfile();
        DepthOfFieldFX blur = Add<DepthOfFieldFX>(camera);
        Add<CameraSize>(camera);
        return blur;
    }

    /// <summary>
    /// Confirm and cancel get no listeners here; the object is hidden only after all its children
    /// are built.
    /// </summary>
    static WarningMessage Warning(GameObject canvas, DepthOfFieldFX blur)
    {
        GameObject g = UI("WarningMessage", canvas);
        WarningMessage warning = Add<WarningMessage>(g);
        warning.warning_description = Label("Description", g);
        warning.confirm_button = Btn("ConfirmButton", g, null, "warning_confirm");
        warning.cancel_button = Btn("CancelButton", g, null, "warning_cancel");
        warning.depthFx = blur;
        Hidden(g);
        return warning;
    }

    /// <summary>
    /// Sprite order is Kelly, Scott, SilverHorse, Spooky, SpookyBad, which differs from
    /// CharacterNames.
    /// </summary>
    static SmallCharacterPortrait Portrait(GameObject parent)
    {
        GameObject g = UI("Portrait", parent);
        SmallCharacterPortrait portrait = Add<SmallCharacterPortrait>(g);
        portrait.my_image = Add<Image>(g);
        portrait.characters_sprites = new[] { "Kelly", "Scott", "SilverHorse", "Spooky", "SpookyBad" }.Select(n => Art("Portraits/" + n)).ToArray();
        return portrait;
    }

    /// <summary>
    /// Builds four buttons named "Answer (1)" to "Answer (4)", each with correct and wrong sprites
    /// and a "Check" child image.
    /// </summary>
    static T[] Answers<T>(GameObject parent) where T : AnswerButton
    {
        T[] buttons = new T[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Btn<T>("Answer (" + (i + 1) + ")", parent);
            buttons[i].correctCheck = Art("UI/correct");
            buttons[i].wrongCheck = Art("UI/wrong");
            buttons[i].check_image = Add<Image>(UI("Check", buttons[i].gameObject));
        }
        return buttons;
    }

    /// <summary>
    /// Fixes the image at 400 by 300, the size LookAt reports for its texture.
    /// </summary>
    static RawImage QuestionImage(GameObject parent)
    {
        RawImage image = Add<RawImage>(UI("QuestionImage", parent));
        image.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 400);
        image.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 300);
        return image;
    }

    /*------------------ SCENE 0: LOGO ------------------*/
    static void BuildGameObject(bool gameScene)
    {
        // Builds the Game object with its text, lessons and audio components; music and ambience
        // start playing as soon as they are built.
        GameObject g = Node("Game", null);
        Game game = Add<Game>(g);
        game.game_scene = gameScene;
        game.dontShowInstruction = new bool[0];
        game.text_data_controller = Add<TextDataController>(g);
        game.lessons_manager = Add<LessonsLoader>(g);
        AudioManager audio = Add<AudioManager>(g);
        audio.music = Add<AudioSource>(Node("Music", g));
        audio.sfx = Add<AudioSource>(Node("SFX", g));
        audio.ambience = Add<AudioSource>(Node("Ambience", g));
        audio.music.Play();
        audio.ambience.Play();
        // GetFields with no flags returns the public fields, so every public AudioClip field is
        // filled from "Sounds/" plus its own name; a field named click would load "Sounds/click".
        foreach (FieldInfo clip in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(audio, Resources.Load<AudioClip>("Sounds/" + clip.Name));
    }

    static void BuildLogo()
    {
        // The logo scene's Game has game_scene set to false.
        BuildGameObject(false);
        GameObject logo = UI("Logo", UI("Canvas", null));
        LogoScene scene = Add<LogoScene>(logo);
        scene.logo = Add<Image>(logo);
        scene.logo.sprite = Art("UI/logo");
        scene.fadeInDuration = 1.5f;
        scene.duration = 3f;
    }

    /*------------------ SCENE 1: MENU ------------------*/
    static void BuildMenu()
    {
        DepthOfFieldFX blur = MainCamera();
        GameObject canvas = UI("Canvas", null);
        // Collects the four screens built below; they are assigned to uiScreens only once all of
        // them exist.
        UIScreensController screens = Add<UIScreensController>(UI("UIScreensController", canvas));

        IntroScreen intro = Add<IntroScreen>(UI("IntroScreen", canvas));
        Label("Title", intro.gameObject, "menu_title");
        Btn("PlayButton", intro.gameObject, intro.PlayBtnClicked, "menu_play");
        Btn("InfoButton", intro.gameObject, intro.InfoBtnClicked, "menu_info");
        GameObject optionsObject = UI("Options", intro.gameObject);
        Options options = Add<Options>(optionsObject);
        Add<Animator>(optionsObject);
        options.music_on = Art("UI/music_on");
        options.music_off = Art("UI/music_off");
        options.sfx_on = Art("UI/sfx_on");
        options.sfx_off = Art("UI/sfx_off");
        // This button has no key, so its label gets no localization.
        Btn("OptionsButton", optionsObject, options.ToggleOptions);
        options.music_image = Btn("MusicButton", optionsObject, options.MuteMusic, "options_music").image;
        options.sfx_image = Btn("SFXButton", optionsObject, options.MuteSFX, "options_sfx").image;
        Btn("ExitButton", optionsObject, options.WarningExitMessage, "options_exit");

        InstructionsScreen instructions = Add<InstructionsScreen>(UI("InstructionsScreen", canvas));
        Label("Title", instructions.gameObject, "instructions_title");
        Label("Text", instructions.gameObject, "instructions_text");
        Btn("PlayButton", instructions.gameObject, instructions.PlayBtnCliked, "menu_play");
        Btn("BackButton", instructions.gameObject, screens.GoBack, "menu_back");

        LessonsScreen lessons = Add<LessonsScreen>(UI("LessonsScreen", canvas));
        Label("Title", lessons.gameObject, "lessons_title");
        GameObject container = UI("LessonButtons", lessons.gameObject);
        lessons.lesson_buttons_container = container.transform;
        // Fourteen lesson buttons, with ids 1 to 14 and keys "lessonName_1" to "lessonName_14".
        for (int i = 1; i <= 14; i++)
        {
            LessonsButton lesson = Btn<LessonsButton>("Lesson (" + i + ")", container, "lessonName_" + i);
            lesson.lesson_id = i;
            lesson.completed = Mark("Completed", lesson.gameObject);
            lesson.bigWin = Mark("BigWin", lesson.gameObject);
        }
        Btn("BackButton", lessons.gameObject, screens.GoBack, "menu_back");

        PlayerSelectionUI selection = Add<PlayerSelectionUI>(UI("PlayerSelectionUI", canvas));
        Label("Title", selection.gameObject, "player_selection_title");
        foreach (string name in CharacterNames)
        {
            PlayerSelectBtn player = Btn<PlayerSelectBtn>(name, selection.gameObject, "name_" + name);
            // Enum.Parse throws if a CharacterNames entry is not an eCharacter member.
            player.character_represented = (Enumerations.eCharacter)System.Enum.Parse(typeof(Enumerations.eCharacter), name);
            player.check = Mark("Check", player.gameObject);
        }
        selection.difficultyButtons = new List<GenericButton>();
        // Creates buttons named "easyButton", "normalButton" and "hardButton", with keys such as
        // "difficulty_easy", all collected in difficultyButtons.
        foreach (Enumerations.eDifficulty difficulty in new[] { Enumerations.eDifficulty.easy, Enumerations.eDifficulty.normal, Enumerations.eDifficulty.hard })
        {
            DifficultyBtn button = Btn<DifficultyBtn>(difficulty + "Button", selection.gameObject, "difficulty_" + difficulty);
            button.difficulty = difficulty;
            button.check = Mark("Check", button.gameObject);
            selection.difficultyButtons.Add(button);
        }
        Btn("StartButton", selection.gameObject, selection.StartGameBtnClicked, "menu_start");
        Btn("BackButton", selection.gameObject, selection.BackButtonClicked, "menu_back");

        // The screens are listed in the order intro, instructions, lessons, player selection.
        screens.uiScreens = new List<UIScreen> { intro, instructions, lessons, selection };
        options.wanring_message = Warning(canvas, blur);
    }

    /*------------------ SCENE 2: GAME ------------------*/
    static void BuildGame()
    {
        // The flag is cleared right after use, so only the first game build after Register(true)
        // adds a Game object.
        if (designer_start) BuildGameObject(true);
        designer_start = false;
        DepthOfFieldFX blur = MainCamera();

        GameObject board = Node("Board", null);
        BoardTiles tiles = Add<BoardTiles>(board);
        tiles.tiles_number = TileCount;
        GameObject boardImage = Node("BoardImage", board);
        Add<SpriteRenderer>(boardImage).sprite = Art("Board/board");
        boardImage.transform.localEulerAngles = new Vector3(0, 90, 0);
        // Tile names run from "tile (1)" to "tile (26)", and each tile gets a Collider2D, a Tile
        // script and highlight, gold point, event and glow sprites.
        for (int i = 0; i < TileCount; i++)
        {
            // The tiles wind up the board in rows of seven.
            int row = i / 7, column = row % 2 == 0 ? i % 7 : 6 - i % 7;
            GameObject tile = Node("tile (" + (i + 1) + ")", board, -3.9f + column * 1.3f, -2.5f + row * 1.3f);
            Add<SpriteRenderer>(tile).sprite = Art("Board/tile");
            Add<Collider2D>(tile);
            Add<Tile>(tile);
            Add<SpriteRenderer>(Node("TileSprite", tile)).sprite = Art("Board/tile_highlight");
            Add<SpriteRenderer>(Node("GoldPoint", tile, 0, 0.3f)).sprite = Art("Board/goldPoint");
            GameObject eventSprite = Node("EventSprite", tile, 0, -0.3f);
            Add<SpriteRenderer>(eventSprite).sprite = Art("Board/event");
            Add<SpriteRenderer>(Node("Glow", eventSprite)).sprite = Art("Board/glow");
        }
        // One child per character, placed 0.25 off the centre in each diagonal direction.
        GameObject offsets = Node("Offsets", board);
        Node("Kelly", offsets, -0.25f, 0.25f);
        Node("Scott", offsets, 0.25f, 0.25f);
        Node("SilverHorse", offsets, -0.25f, -0.25f);
        Node("Spooky", offsets, 0.25f, -0.25f);

        GameObject cover = Node("BoardCover", null);
        BoardUnFolding unfolding = Add<BoardUnFolding>(cover);
        GameObject coverImage = Node("Cover", cover);
        Add<SpriteRenderer>(coverImage).sprite = Art("Board/cover");
        unfolding.coverImage = coverImage.transform;
        unfolding.boardImage = boardImage.transform;

        GameObject managers = Node("Managers", null);
        // PawnManager starts with an empty prefab list.
        Add<PawnManager>(managers).player_prefabs = new List<GameObject>();
        QuestionsManager questions = Add<QuestionsManager>(managers);
        Add<GameState>(managers);
        UIManager ui = Add<UIManager>(managers);
        InputManager input = Add<InputManager>(managers);
        ui.distance_blur_fx = blur;

        GameObject counters = Node("Counters", null);
        // The counters are world-space TextMeshPro objects in a column at x 5.5.
        ui.rounds = Add<TextMeshPro>(Node("Rounds", counters, 5.5f, 2.5f));
        ui.goldPoints = Add<TextMeshPro>(Node("GoldPoints", counters, 5.5f, 1.5f));
        ui.events = Add<TextMeshPro>(Node("Events", counters, 5.5f, 0.5f));
        ui.questions = Add<TextMeshPro>(Node("Questions", counters, 5.5f, -0.5f));

        GameObject canvas = UI("Canvas", null);
        GameObject lessonName = UI("LessonNameLabel", canvas, 0, 350);
        Add<LessonNameLabel>(lessonName);
        Label("Text", lessonName);
        ui.q_cards = Deck("QuestionDeck", canvas, true);
        ui.e_cards = Deck("EventDeck", canvas, false);

        // Card order here is SilverHorse, Spooky, Scott, Kelly, unlike CharacterNames.
        GameObject pawnsObject = UI("PawnsUI", canvas, 0, -300);
        PawnsUI pawns = Add<PawnsUI>(pawnsObject);
        pawns.target = UI("CardsTarget", pawnsObject, 0, -600);
        pawns.cardSpace = 120;
        pawns.speed = 1;
        pawns.changedPlayer = Add<ParticleSystem>(UI("ChangedPlayer", pawnsObject));
        pawns.player_icons = new List<PawnUiCard>();
        foreach (string name in new[] { "SilverHorse", "Spooky", "Scott", "Kelly" })
        {
            GameObject cardObject = UI(name + "Card", pawnsObject);
            PawnUiCard card = Add<PawnUiCard>(cardObject);
            card.my_image = Add<Image>(cardObject);
            card.my_image.sprite = Art("Cards/" + name);
            card.movePoints_image = Add<Image>(UI("MovePoints", cardObject));
            card.point_text = Label("Points", cardObject);
            card.negativeBack = Art("Cards/negative");
            card.positiveBack = Art("Cards/positive");
            card.lossParticle = Add<ParticleSystem>(UI("LossParticle", cardObject));
            card.gainParticle = Add<ParticleSystem>(UI("GainParticle", cardObject));
            card.glow_image = Add<Image>(UI("Glow", cardObject));
            pawns.player_icons.Add(card);
        }
        pawns.token = Mark("Token", pawnsObject);
        ui.pawnsUI_window = pawns;

        GameObject window = UI("Window", UI("QuestionWindow", canvas));
        // The QuestionWindow script sits on the outer "QuestionWindow" object, while its window
        // field is the inner "Window" child.
        QuestionWindow questionWindow = Add<QuestionWindow>(window.transform.parent.gameObject);
        questionWindow.window = window;
        questionWindow.character_playing = Label("CharacterPlaying", window);
        questionWindow.character_image = Portrait(window);
        questionWindow.question = Label("Question", window);
        questionWindow.questionImage = QuestionImage(window);
        questionWindow.buttons = Answers<AnswerButton>(window);
        questionWindow.correct_answer = Label("CorrectAnswer", window);
        questionWindow.closeButton = Btn("CloseButton", window, questionWindow.CloseButtonClicked, "question_window_close").gameObject;
        questionWindow.debugText = Add<Text>(UI("DebugText", window));
        questions.questions_ui = questionWindow;

        GameObject spinObject = UI("SpinUI", canvas);
        SpinUI spin = Add<SpinUI>(spinObject);
        spin.spin_button = Btn("SpinButton", spinObject, spin.SpinTheWheele, "spin_button");
        spin.results = new GameObject[6];
        // Six result slots turned in 60 degree steps: 0, 60, 120, 180, 240 and 300.
        for (int i = 0; i < 6; i++)
        {
            spin.results[i] = UI("Result (" + (i + 1) + ")", spinObject);
            spin.results[i].transform.localEulerAngles = new Vector3(0, 0, 60 * i);
        }
        spin.index = Add<SpinIndex>(UI("SpinIndex", spinObject));
        ui.spin_window = spin;
        Hidden(spinObject);

        GameObject eventsObject = UI("EventCardsUI", canvas);
        EventCardsUI eventCards = Add<EventCardsUI>(eventsObject);
        eventCards.background = Add<Image>(eventsObject);
        eventCards.title = Label("Title", eventsObject);
        eventCards.description = Label("Description", eventsObject);
        eventCards.effect = Label("Effect", eventsObject);
        Btn("SeenButton", eventsObject, eventCards.CardSeen, "event_seen");
        ui.eventCards_window = eventCards;

        GameObject chooseObject = UI("ChoosePlayerUI", canvas);
        ChoosePlayerUI choose = Add<ChoosePlayerUI>(chooseObject);
        choose.descritpion = Label("Description", chooseObject);
        choose.buttons = new List<GameObject>();
        // Scott is not among the receivers, so there are three target buttons.
        string[] receivers = { "Kelly", "Spooky", "SilverHorse" };
        for (int i = 0; i < receivers.Length; i++)
        {
            // The copy into button gives each closure its own index, 0 to 2; capturing i directly
            // would pass the final value, 3, to every listener.
            int button = i;
            choose.buttons.Add(Btn(receivers[i], chooseObject, () => choose.ChoosePlayer(button), "name_" + receivers[i]).gameObject);
        }
        Btn("NoneButton", chooseObject, choose.GiveNothing, "scottAbilityPopUp_none");
        Btn("HideButton", chooseObject, choose.HidePanel, "scottAbilityPopUp_hide");
        ui.choosePlayer_window = choose;
        ui.showScottPopUpBtn = Hidden(Btn("ShowScottPopUpButton", canvas, choose.OpenWindow, "scottAbilityPopUp_show").gameObject);

        // The warning is built before the pause menu because Pause receives it.
        ui.wanring_message = Warning(canvas, blur);
        PauseMenu pause = Pause(canvas, blur, ui.wanring_message);
        input.pauseMenu = pause;

        GameObject endObject = UI("GameEndWindow", canvas);
        GameEndWindow end = Add<GameEndWindow>(endObject);
        end.background_image = Add<Image>(endObject);
        end.loseBackground = Art("End/lose");
        end.winBackground = Art("End/win");
        end.bigWinBackground = Art("End/bigWin");
        end.lostTitles = Title("LostTitles", endObject, "end_window_lost_title");
        end.winTitles = Title("WinTitles", endObject, "end_window_win_title");
        end.bigWinTitles = Title("BigWinTitles", endObject, "end_window_bigWin_title");
        end.playerStats = Label("PlayerStats", endObject);
        GameObject mvp = UI("MVPStats", endObject);
        end.mvpPlayers = Label("MVPPlayers", mvp);
        end.most_correct_answers = Label("MostCorrectAnswers", mvp);
        GameObject mvpImages = UI("MVPImages", mvp);
        foreach (string name in CharacterNames)
            Add<Image>(UI(name, mvpImages)).sprite = Art("Portraits/" + name);
        end.allBigWins = Title("AllBigWins", endObject, "end_window_allBigWins");
        Btn("CloseButton", end.allBigWins, end.CloseAllBigWinWindow, "instruction_close");
        // The end window reuses the pause menu's warning methods for main menu and restart.
        Btn("MainMenuButton", endObject, pause.WarningMainMenuMessage, "end_window_mainMenu");
        Btn("RestartButton", endObject, pause.WarningRestartMessage, "end_window_restart");
        ui.gameEnd_window = end;

        GameObject messageObject = UI("MessagePopUp", canvas);
        MessagePopUp message = Add<MessagePopUp>(messageObject);
        message.portrait = Portrait(messageObject);
        message.description = Label("Description", messageObject);
        message.confirm_button = Btn("OkButton", messageObject, null, "messagePopUp_ok");
        ui.simple_message = message;
        Hidden(messageObject);

        GameObject instructionsObject = UI("InGameInstructions", canvas);
        InGameInstructions instructions = Add<InGameInstructions>(instructionsObject);
        instructions.instructionWindows = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject instruction = UI("Instruction (" + (i + 1) + ")", instructionsObject);
            Label("Text", instruction, "instruction_" + (i + 1));
            CheckBtn dontShow = Btn<CheckBtn>("DontShowAgain", instruction, "instruction_dontShow");
            dontShow.check = Hidden(Mark("Check", dontShow.gameObject));
            // The two listeners run in the order they were added: HighlightButton first, then
            // DontShowAgain.
            dontShow.GetComponent<Button>().onClick.AddListener(dontShow.HighlightButton);
            dontShow.GetComponent<Button>().onClick.AddListener(instructions.DontShowAgain);
            Btn("CloseButton", instruction, instructions.CloseInstruction, "instruction_close");
            instructions.instructionWindows[i] = Hidden(instruction);
        }
        ui.ingame_instuction = instructions;

        GameObject goldObject = Node("GoldPointFxManager", null);
        GoldPointFxManager gold = Add<GoldPointFxManager>(goldObject);
        // Target and highlight share the position of the GoldPoints counter, (5.5, 1.5).
        gold.target = Node("GoldPointTarget", goldObject, 5.5f, 1.5f);
        gold.goldPointNumberHighlight = Node("GoldPointHighlight", goldObject, 5.5f, 1.5f);
        Add<ParticleSystem>(gold.goldPointNumberHighlight);
        // The highlight's auto-destruct component has OnlyDeactivate set.
        Add<CFX_AutoDestructShuriken>(gold.goldPointNumberHighlight).OnlyDeactivate = true;
        Hidden(gold.goldPointNumberHighlight);
        ui.goldPointFx = gold;

        GameObject decoration = Node("Decoration", null);
        Add<SpriteRenderer>(decoration).sprite = Art("Board/cloud");
        MoveObject moving = Add<MoveObject>(decoration);
        // The cloud decoration moves between (-8, 4) and (8, 4), with duration 4 and repeatRate 6.
        moving.pointA = Node("DecorationStart", null, -8, 4);
        moving.pointB = Node("DecorationEnd", null, 8, 4);
        moving.duration = 4;
        moving.repeatRate = 6;
    }

    static DrawCard Deck(string name, GameObject canvas, bool questions)
    {
        Button button = Btn(name, canvas, null);
        // Decks start non-interactable; the listener is added after the DrawCard exists, because
        // its method needs the instance.
        button.interactable = false;
        DrawCard deck = Add<DrawCard>(button.gameObject);
        deck.questions = questions;
        deck.highlight = UI("Highlight", button.gameObject);
        button.onClick.AddListener(deck.DrawCardAnimation);
        // The stack under the top card; it goes once one card or none is left.
        GameObject stack = Mark("Stack", button.gameObject);
        // The stack's CardDeckUI receives the same questions flag as its deck.
        Add<CardDeckUI>(stack).questions_deck = questions;
        return deck;
    }

    /// <summary>
    /// Adds a localized text child and returns the title already hidden.
    /// </summary>
    static GameObject Title(string name, GameObject parent, string key)
    {
        GameObject title = UI(name, parent);
        Label("Text", title, key);
        return Hidden(title);
    }

    static PauseMenu Pause(GameObject canvas, DepthOfFieldFX blur, WarningMessage warning)
    {
        // Builds the pause menu with its own sound toggles, wired to the shared warning and blur;
        // it returns already hidden.
        GameObject g = UI("PauseMenu", canvas);
        PauseMenu pause = Add<PauseMenu>(g);
        pause.music_on = Art("UI/music_on");
        pause.music_off = Art("UI/music_off");
        pause.sfx_on = Art("UI/sfx_on");
        pause.sfx_off = Art("UI/sfx_off");
        pause.wanring_message = warning;
        pause.depthFx = blur;
        Label("Title", g, "pause_title");
        Btn("ResumeButton", g, pause.ClosePauseMenu, "pause_resume");
        Btn("RestartButton", g, pause.RestartGame, "pause_restart");
        Btn("MainMenuButton", g, pause.GoToMainMenu, "pause_mainMenu");
        Btn("ExitButton", g, pause.ExitGame, "pause_exit");
        pause.music_image = Btn("MusicButton", g, pause.MuteMusic, "options_music").image;
        pause.sfx_image = Btn("SFXButton", g, pause.MuteSFX, "options_sfx").image;
        Hidden(g);
        return pause;
    }

    /// <summary>
    /// Builds a character prefab named after the enum value, with its sprite child, a PawnHighlight
    /// renderer, a Highlight particle system and a Pawn component.
    /// </summary>
    static GameObject Character<T>(Enumerations.eCharacter name) where T : CharacterBehaviour
    {
        GameObject g = Node(name.ToString(), null);
        T character = Add<T>(g);
        character.characterName = name;
        character.rat_sprite = Art("Characters/rat");
        Add<SpriteRenderer>(Node("Sprite", g)).sprite = Art("Characters/" + name);
        Add<Renderer>(Node("PawnHighlight", g));
        character.highlightCharacter = Add<ParticleSystem>(Node("Highlight", g));
        Add<Pawn>(g);
        return g;
    }

    /// <summary>
    /// Builds a particle prefab made of a ParticleSystem and an auto-destruct component on one root
    /// object.
    /// </summary>
    static GameObject Particle(string name)
    {
        GameObject g = Node(name, null);
        Add<ParticleSystem>(g);
        Add<CFX_AutoDestructShuriken>(g);
        return g;
    }

    /*------------------ QUESTION TESTER ------------------*/
    static void BuildQuestionTester()
    {
        GameObject g = UI("TestQuestions", UI("Canvas", null));
        TestQuestions tester = Add<TestQuestions>(g);
        tester.question = Label("Question", g);
        tester.questionImage = QuestionImage(g);
        tester.buttons = Answers<TestAnswerButton>(g);
        // Each answer button gets a reference back to the tester.
        foreach (TestAnswerButton button in tester.buttons) button.questionTester = tester;
        tester.correct_answer = Label("CorrectAnswer", g);
    }

    /*------------------ POST-PROCESSING EXAMPLE ------------------*/
    // Owns the scene's material factory and disposes of it when the scene ends.
    public class SceneMaterials : MonoBehaviour
    {
        /// <summary>
        /// The factory is created along with the component, so it already exists when BuildWheel
        /// calls Get.
        /// </summary>
        public MaterialFactory factory = new MaterialFactory();

        void OnDestroy() { factory.Dispose(); }
    }

    static void BuildWheel()
    {
        GameObject sphere = Node("Sphere", null);
        Add<Rigidbody>(sphere);
        Renderer renderer = Add<Renderer>(sphere);
        // SceneMaterials must be added before Get, because the factory lives on it; the same
        // renderer becomes the wheel's motionVectorRenderer.
        renderer.material = Add<SceneMaterials>(sphere).factory.Get(WheelShader);
        ExampleWheelController wheel = Add<ExampleWheelController>(sphere);
        wheel.acceleration = 50;
        wheel.motionVectorRenderer = renderer;
    }
}
