/*
 * Plays whole games through the host and checks what they leave on screen, in the sound log and in
 * the saved lessons file. A game is reached in one of two ways: Program.Start("game") goes
 * straight to lesson 1 with the board set, while Program.Start("") goes through the menu clicks.
 * From there, Run commands ("click", "hover", "leave", "key", "wait") and Answer drive the game.
 * Scene objects are found by path, and the shuffled question deck is read by reflection on
 * QuestionsManager's private questions field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;
using C = Enumerations.eCharacter;

public class GameTests : HostTest
{
    /// <summary>
    /// A pawn on a tile stands at the tile's position plus its own offset, as the set-up and move
    /// tests check.
    /// </summary>
    static Vector3 Offset(C name) { return Engine.Find("Offsets/" + name).transform.localPosition; }
    /// <summary>
    /// GetValue returns the manager's own list, not a copy, so reordering it decides which question
    /// the next click on the deck shows.
    /// </summary>
    static List<QuestionData> QuestionDeck
    {
        get { return (List<QuestionData>)typeof(QuestionsManager).GetField("questions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Manager.questions_manager); }
    }

    [Fact]
    public void SetUpLaysTheBoardPutsThePawnsInPlayOrderAndShowsTheCounters()
    {
        Program.Start("game");
        List<int> gold = TilesShowing("GoldPoint");
        List<int> events = TilesShowing("EventSprite");
        Assert.Equal(5, gold.Count);
        Assert.Equal(7, events.Count);
        // Of the 5 gold tiles and 7 event tiles, exactly 2 tiles hold both.
        Assert.Equal(2, gold.Intersect(events).Count());
        // Neither the first tile, where the pawns start, nor the last tile holds gold or an event.
        Assert.DoesNotContain(1, gold.Concat(events));
        Assert.DoesNotContain(Scenes.TileCount, gold.Concat(events));
        foreach (C name in new[] { C.Kelly, C.Scott, C.Spooky, C.SilverHorse })
            Assert.Equal(Find("tile (1)").transform.position + Offset(name), Character(name).transform.position);
        Assert.Equal(C.SilverHorse, Current.characterName);
        // The counters are read in the same order as the names: round 1 of 10, 0 of 5 gold, 25
        // events and 30 questions.
        Assert.Equal(new[] { "1/10", "0/5", "25", "30" }, new[] { "Rounds", "GoldPoints", "Events", "Questions" }.Select(c => Text("Counters/" + c)));
        List<QuestionData> deck = QuestionDeck;
        // NotEqual compares the two lists element by element, so the deck must be in a new order.
        // The next assert checks that it holds no duplicates and leaves no question out.
        Assert.NotEqual(Game.Manager.text_data_controller.GetLocalizedQuestions(), deck);
        Assert.Equal(Game.Manager.text_data_controller.GetLocalizedQuestions().Count, deck.Distinct().Count());
        Assert.True(Shown("Instruction (1)"));
        Assert.True(Engine.Clickable(Find("QuestionDeck")));
    }

    [Fact]
    public void DesignersStartPlaysLessonOneOnEasyWithAllFourCharacters()
    {
        Program.Start("game");
        // Program.Start("game") plays lesson 1 with 10 rounds.
        Assert.Equal(1, Game.Manager.GetSelectedLesson());
        Assert.Equal(10, Game.Manager.GetMaxRounds());
        Assert.True(new[] { "KellyCard", "ScottCard", "SpookyCard", "SilverHorseCard" }.All(Shown));
    }

    [Fact]
    public void AQuestionTurnMarksTheAnswersThenAWrongOnePassesTheTurnAndARightOneOpensTheSpin()
    {
        StartGame();
        List<QuestionData> deck = QuestionDeck;
        // The first image question is moved to the front, so the click below draws it.
        QuestionData image = deck.First(q => q.is_image);
        deck.Remove(image);
        deck.Insert(0, image);
        Run("click QuestionDeck");
        Assert.Equal("apples", Get<RawImage>("Window/QuestionImage").texture.name);
        Assert.Equal("It is silverhorse's turn.", Text("CharacterPlaying"));
        // One question drawn: 30 becomes 29.
        Assert.Equal("29", Text("Counters/Questions"));
        string right = RightAnswer();
        List<GameObject> buttons = Enumerable.Range(1, 4).Select(i => Find("Answer (" + i + ")")).ToList();
        // Any button whose text differs from the right answer serves as the wrong one.
        GameObject wrong = buttons.First(b => Text(b.name + "/Text") != right);
        Run("click " + wrong.name);
        Assert.Equal("wrong", Get<Image>(wrong.name + "/Check").sprite.name);
        Assert.Equal("correct", Get<Image>(buttons.First(b => Text(b.name + "/Text") == right).name + "/Check").sprite.name);
        // After one answer, none of the four buttons can be clicked again.
        Assert.DoesNotContain(buttons, Engine.Clickable);
        Run("click Window/CloseButton");
        Assert.False(Shown("Window"));
        // A wrong answer passes the turn from SilverHorse to Spooky.
        Assert.Equal(C.Spooky, Current.characterName);
        Answer(true);
        Assert.True(Shown("SpinUI/SpinButton"));
    }

    [Fact]
    public void AfterTheSpinOnlyReachableTilesCanBeClickedAndTheTileReachedTakesEffect()
    {
        StartGame();
        Answer(true);
        Run("click SpinButton", "click Instruction (2)/CloseButton");
        List<GameObject> reachable = ClickableTiles();
        // The tiles lit match the pawn's movement and run on from tile 2 in order. A movement of
        // 3, for example, lights tiles 2, 3 and 4.
        Assert.Equal(Current.GetOverallMovement(), reachable.Count);
        Assert.Equal(Enumerable.Range(2, reachable.Count).Select(i => "tile (" + i + ")"), reachable.Select(t => t.name));
        Tile target = reachable.Last().GetComponent<Tile>();
        // The farthest tile is given both gold and an event, so one click checks both effects.
        target.AddTileType(Enumerations.eTileType.goldPointTile);
        target.AddTileType(Enumerations.eTileType.eventTile);
        Run("click " + target.name);
        Assert.Equal(target.transform.position + Offset(C.SilverHorse), Character(C.SilverHorse).transform.position);
        Assert.Empty(ClickableTiles());
        Assert.Equal("1/5", Text("Counters/GoldPoints"));
        Assert.Contains("[sound] babanaTile at volume 1", log);
        Assert.True(Engine.Clickable(Find("EventDeck")));
    }

    [Fact]
    public void ReachingTheLastTileFinishesThePawn()
    {
        StartGame();
        // SilverHorse is set two tiles before the last tile, which is then clicked directly.
        Pawns.GetCurrentPlayer().SetPawnOnTile(Scenes.TileCount - 2);
        Answer(true);
        Run("click SpinButton", "click Instruction (2)/CloseButton", "click tile (" + Scenes.TileCount + ")");
        Assert.True(Character(C.SilverHorse).Is_Finished());
        Assert.Contains("[sound] castleTile at volume 1", log);
        Assert.Equal(C.Spooky, Current.characterName);
    }

    [Fact]
    public void AnEventTileOpensTheDeckAndTheCardShowsItsTextUntilSeen()
    {
        StartGame();
        Answer(true);
        Run("click SpinButton", "click Instruction (2)/CloseButton");
        // The nearest reachable tile, tile 2, is made an event tile so that the move ends on it.
        ClickableTiles()[0].GetComponent<Tile>().AddTileType(Enumerations.eTileType.eventTile);
        Run("click " + ClickableTiles()[0].name, "click EventDeck");
        Assert.Equal("24", Text("Counters/Events"));
        // First throws if the title shown matches none of the titles of events 1 to 13.
        int id = Enumerable.Range(1, 13).First(i => Text("EventCardsUI/Title") == Game.Manager.text_data_controller.GetLocalizedValue("event_" + i + "_title").ToUpper());
        Assert.Equal(Game.Manager.text_data_controller.GetLocalizedValue("event_" + id + "_description"), Text("EventCardsUI/Description"));
        Run("click SeenButton");
        Assert.False(Shown("EventCardsUI"));
    }

    [Fact]
    public void ScottGivesHisLeftoverPointsThroughTheWindowWhichCanBeHiddenAndShownAgain()
    {
        StartGame();
        // Two wrong answers make Scott current.
        Answer(false);
        Answer(false);
        Assert.Equal(C.Scott, Current.characterName);
        // The extra movement, with the event removed from tile 2, makes the one-step move to tile
        // 2 leave Scott at least 2 points and start no event.
        Current.TempMovementChange(2);
        Find("tile (2)").GetComponent<Tile>().RemoveEventOnTile();
        Answer(true);
        Run("click SpinButton", "click Instruction (2)/CloseButton", "click tile (2)");
        int left = ((Scott)Character(C.Scott)).PointsRemaining();
        Assert.True(left >= 2);
        Assert.Equal("Scott has " + left + " movement points left. Who gets them?", Text("ChoosePlayerUI/Description"));
        // Hiding the window shows a button that reopens it. That button hides itself once clicked.
        Run("click HideButton");
        Assert.False(Shown("ChoosePlayerUI"));
        Run("click ShowScottPopUpButton");
        Assert.False(Shown("ShowScottPopUpButton"));
        // Kelly receives all the points left and becomes current.
        Run("click ChoosePlayerUI/Kelly");
        Assert.Equal("+" + left, Text("KellyCard/Points"));
        Assert.Equal(C.Kelly, Current.characterName);
    }

    [Fact]
    public void OthersWaitForSilverHorseNextToTheLastTile()
    {
        StartGame();
        Answer(false);
        // Spooky stands four tiles from the end, with the next three tiles lit.
        Pawns.GetCurrentPlayer().SetPawnOnTile(Scenes.TileCount - 4);
        Game.Manager.board.HighlightTiles(Scenes.TileCount - 4, 3);
        Run("click tile (" + Scenes.TileCount + ")");
        // The click on the last tile stops Spooky two tiles short, to wait there while SilverHorse
        // has not finished.
        Assert.Equal(Scenes.TileCount - 2, Pawns.GetCurrentPlayerTile());
        Assert.True(Character(C.Spooky).waiting_silverhorse);
        Assert.Equal("Wait here until SilverHorse reaches the castle.", Text("MessagePopUp/Description"));
    }

    [Fact]
    public void PawnCardsShowPointsWithTheirSignTheTokenOnTheCurrentPlayerAndRiseOnHover()
    {
        StartGame();
        // Points carry a sign even at zero: SilverHorse +1, Spooky -1, Scott and Kelly +0.
        Assert.Equal(new[] { "+1", "-1", "+0", "+0" }, new[] { "SilverHorse", "Spooky", "Scott", "Kelly" }.Select(n => Text(n + "Card/Points")));
        Assert.Equal("SilverHorseCard", Find("Token").transform.parent.name);
        Answer(false);
        Assert.Equal("SpookyCard", Find("Token").transform.parent.name);
        Run("hover KellyCard");
        // Hovering scales x and y to 1.4 and leaves z at 1. Leaving brings the scale back to one.
        Assert.Equal(new Vector3(1.4f, 1.4f, 1f), Find("KellyCard").transform.localScale);
        Run("leave KellyCard");
        Assert.Equal(Vector3.one, Find("KellyCard").transform.localScale);
    }

    [Fact]
    public void RoundsCountUpWarnToHurryAndTheGameIsLostWhenTheyRunOut()
    {
        Program.Start("");
        Run("click PlayButton", "click Lesson (1)", "click StartButton", "click Instruction (1)/CloseButton");
        for (int round = 1; round <= 10; round++)
        {
            Assert.Equal(round + "/10", Text("Counters/Rounds"));
            // Instruction (3) shows only on round 8, and closing it plays hurryUpInstruction.
            Assert.Equal(round == 8, Shown("Instruction (3)"));
            Run("click Instruction (3)/CloseButton");
            Answer(false);
        }
        Assert.Contains("[sound] hurryUpInstruction at volume 1", log);
        Assert.True(Shown("LostTitles"));
        Assert.Equal("Rounds: 10<br>Right answers: 0<br>Wrong answers: 10<br>Try again!", Text("PlayerStats"));
    }

    [Fact]
    public void TheGameIsLostWhenTheQuestionsRunOut()
    {
        StartGame();
        // 30 wrong answers spread over four pawns fill rounds 1 to 7 with 28 turns; the last two
        // fall in round 8.
        for (int i = 0; i < 30; i++) Answer(false);
        Assert.Equal("0", Text("Counters/Questions"));
        Assert.True(Shown("LostTitles"));
        Assert.StartsWith("Rounds: 8<br>", Text("PlayerStats"));
    }

    [Fact]
    public void WinningWithAllGoldIsABigWinThatIsSavedAndShownAndCompletesAllBigWins()
    {
        // Lesson 1 is marked completed, and lessons 2 to 14 already have a big win, so a big win
        // on lesson 1 completes the set.
        File.WriteAllText(Path.Combine(folder, "saved_lessons.txt"), "{\"completed_lessons\":[1],\"big_win_lessons\":[2,3,4,5,6,7,8,9,10,11,12,13,14]}");
        Program.Start("");
        Run("click PlayButton", "click Lesson (1)", "click StartButton", "click Instruction (1)/CloseButton");
        // All 5 gold points are collected before the last move, which is what makes the win a big
        // one.
        Game.Manager.game_state.GotGoldPoint(5);
        Pawns.GetCurrentPlayer().SetPawnOnTile(Scenes.TileCount - 2);
        // The pawn is set two tiles from the end and given 3 extra movement points, so the last
        // tile can be reached after the spin.
        Current.TempMovementChange(3);
        Answer(true);
        Run("click SpinButton", "click Instruction (2)/CloseButton", "click tile (" + Scenes.TileCount + ")");
        Assert.True(Shown("BigWinTitles") && Shown("AllBigWins") && Shown("MVPImages/Spooky") && !Shown("MVPImages/Kelly"));
        Assert.Equal("Best players: Spooky", Text("MVPPlayers"));
        Assert.Equal("(1 right answers)", Text("MostCorrectAnswers"));
        Assert.Contains("[sound] allBigWins at volume 1", log);
        // Lesson 1 is added at the end of the saved list of big wins.
        Assert.Contains("\"big_win_lessons\":[2,3,4,5,6,7,8,9,10,11,12,13,14,1]", File.ReadAllText(Path.Combine(folder, "saved_lessons.txt")));
        Run("click AllBigWins/CloseButton");
        Assert.False(Shown("AllBigWins"));
        Run("click MainMenuButton", "click ConfirmButton", "click PlayButton");
        // Back in the lesson menu, lesson 1 now shows its BigWin mark.
        Assert.True(Shown("Lesson (1)/BigWin"));
    }

    [Fact]
    public void AnInstructionMarkedDontShowAgainStaysClosedForTheRestOfTheRun()
    {
        Program.Start("");
        // DontShowAgain is clicked before CloseButton, and its Check shows.
        Run("click PlayButton", "click Lesson (1)", "click StartButton", "click Instruction (1)/DontShowAgain");
        Assert.True(Shown("Instruction (1)/DontShowAgain/Check"));
        Run("click Instruction (1)/CloseButton");
        Assert.False(Shown("Instruction (1)"));
        // Escape opens the pause menu; Restart and Confirm start the lesson again in the same run.
        Run("key Escape", "click RestartButton", "click ConfirmButton");
        Assert.Equal("1/10", Text("Counters/Rounds"));
        // Instruction (1) stays closed, and the question deck can be clicked at once.
        Assert.False(Shown("Instruction (1)"));
        Assert.True(Engine.Clickable(Find("QuestionDeck")));
    }

    [Fact]
    public void PauseStopsTimeBlursAndAsksBeforeLeaving()
    {
        StartGame();
        // The blur is the depth of field of the post-processing profile on the main camera.
        DepthOfFieldModel blur = Get<PostProcessingBehaviour>("Main Camera").profile.depthOfField;
        Run("key Escape");
        Assert.True(Shown("PauseMenu") && blur.enabled);
        // Pausing sets timeScale to 0; Resume sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Run("click PauseMenu/MusicButton");
        Assert.Equal(0f, Game.Manager.audioManager.music.volume);
        Run("click PauseMenu/RestartButton");
        Assert.Equal("Restart this lesson? This game will be lost.", Text("WarningMessage/Description"));
        Run("click CancelButton");
        Assert.True(Shown("PauseMenu") && !Shown("WarningMessage"));
        Run("click ResumeButton");
        Assert.False(Shown("PauseMenu") || blur.enabled);
        Assert.Equal(1f, Time.timeScale);
        // Exit followed by Cancel does not ask the game to quit. MainMenu followed by Confirm
        // leaves for the intro screen with time running again.
        Run("key Escape", "click PauseMenu/ExitButton", "click CancelButton", "click PauseMenu/MainMenuButton", "click ConfirmButton");
        Assert.False(Engine.QuitRequested);
        Assert.True(Shown("IntroScreen"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EffectsMoveTheDecorationUntilTheEndCleanUpParticlesAndSizeTheCamera()
    {
        StartGame();
        // Checked to three decimal places.
        Assert.Equal(3.84f, Get<Camera>("Main Camera").orthographicSize, 3);
        // After 7 seconds, the decoration has moved away from its start point.
        Run("wait 7");
        Assert.NotEqual(Find("DecorationStart").transform.position, Find("Decoration").transform.position);
        Game.Manager.ui_manager.goldPointFx.GotGoldPointFx(Vector3.zero);
        Game.Manager.ui_manager.goldPointFx.LostAllGoldPoints();
        Assert.True(Shown("BananaGain") && Shown("BananaLoss"));
        // GameOver stops the decoration's pending Invoke calls.
        Game.Manager.game_state.GameOver();
        Assert.False(Get<MoveObject>("Decoration").IsInvoking());
        // Three seconds later, every gold point effect is hidden.
        Run("wait 3");
        Assert.False(Shown("BananaGain") || Shown("BananaLoss") || Shown("GoldPointHighlight"));
        // GoldPointHighlight is hidden, not destroyed: it is still a child of GoldPointFxManager.
        Assert.NotNull(Engine.ActiveObjects().Concat(new[] { Find("GoldPointFxManager") }).First(g => g.name == "GoldPointFxManager").transform.FindChild("GoldPointHighlight"));
    }
}
