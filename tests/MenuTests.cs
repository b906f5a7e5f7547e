/*
 * These tests drive the menu scenes by clicking named objects through Program and Engine, then
 * check the screens shown, the game manager's state and the captured log. Each test starts in a
 * fresh temp data folder from HostTest, so what one Program.Start writes there, such as saved
 * lessons or mute settings, is seen by a second Start in the same test. Two tests build or load a
 * scene directly instead, to observe timing.
 */
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void BoardUnfoldingTriggersBoardOpenedForItsListenerOnceItsTweensEnd()
    {
        // Counts how many times Board_opened fires, so the test can tell "not yet" apart from
        // "twice".
        int opened = 0;
        UnityEngine.Events.UnityAction listener = () => opened++;
        // Scene 9 holds only the unfolding component and the two transforms assigned to it, so any
        // Board_opened call can only come from this component.
        Engine.RegisterScene(9, "unfold", () =>
        {
            BoardUnFolding unfolding = new GameObject("Unfolding").AddComponent<BoardUnFolding>();
            unfolding.coverImage = new GameObject("Cover").transform;
            unfolding.boardImage = new GameObject("Board").transform;
        });
        EventManager.StartListening("Board_opened", listener);
        Engine.LoadScene(9);
        // The event must still be unfired at 1.9 s and must have fired exactly once by 2.1 s, when
        // the unfolding object is also gone.
        Engine.RunFor(1.9f);
        Assert.Equal(0, opened);
        Engine.RunFor(0.2f);
        Assert.Equal(1, opened);
        Assert.Null(Engine.Find("Unfolding"));
        // Unregisters the listener so it is not left attached to the shared event after the test.
        EventManager.StopListening("Board_opened", listener);
    }

    [Fact]
    public void LogoFadesInThenTheMenuOpens()
    {
        Scenes.Register(false);
        // Loading scene 0 directly, not through Program.Start, lets the test sample the logo
        // partway through its fade.
        Engine.LoadScene(0);
        Engine.RunFor(0.75f);
        // At 0.75 s the alpha must be strictly between empty and full, which shows a fade is under
        // way.
        Assert.InRange(Get<Image>("Logo").alpha, 0.3f, 0.7f);
        Engine.RunUntilIdle(5);
        Assert.Null(Find("Logo"));
        Assert.True(Shown("IntroScreen"));
        Assert.True(Game.Manager.gameObject.activeInHierarchy);
    }

    [Fact]
    public void MenuScreensOpenAndGoBack()
    {
        // An empty scene name starts the menu.
        Program.Start("");
        Run("click InfoButton");
        Assert.True(Shown("InstructionsScreen") && !Shown("IntroScreen"));
        Run("click BackButton", "click PlayButton");
        Assert.True(Shown("LessonsScreen") && !Shown("IntroScreen"));
        // Each Back click returns exactly one screen: player selection to lessons, then lessons to
        // intro.
        Run("click Lesson (3)");
        Assert.True(Shown("PlayerSelectionUI") && !Shown("LessonsScreen"));
        Run("click BackButton");
        Assert.True(Shown("LessonsScreen"));
        Run("click BackButton");
        Assert.True(Shown("IntroScreen") && !Shown("LessonsScreen"));
    }

    [Fact]
    public void LabelsShowTheirLocalizedTextAndAMissingKeySaysSo()
    {
        Program.Start("");
        Assert.Equal("Quiz Board", Text("IntroScreen/Title"));
        Assert.Equal("Play", Text("PlayButton/Text"));
        // A label made at run time with a key that is not in the data, to reach the fallback text.
        GameObject label = new GameObject("Label", typeof(RectTransform));
        label.AddComponent<TMPro.TextMeshProUGUI>();
        label.AddComponent<GetLocalizedText>().key = "no_such_key";
        // The wait gives the new component a chance to fill in its text.
        Run("wait 0.1");
        Assert.Equal("Localized text not found", Text("Label"));
    }

    [Fact]
    public void LessonsScreenMarksSavedLessonsAndWarnsWithoutAFile()
    {
        Program.Start("");
        // The folder is empty on this first start, so the missing save file is only warned about.
        Assert.Contains("[warning] Cannot find file!", log);
        // The save marks lesson 2 completed and lesson 5 a big win; lesson 5 must then show both
        // badges and lesson 1 neither.
        File.WriteAllText(Path.Combine(folder, "saved_lessons.txt"), "{\"completed_lessons\":[2],\"big_win_lessons\":[5]}");
        Program.Start("");
        Run("click PlayButton");
        Assert.True(Shown("Lesson (2)/Completed") && !Shown("Lesson (2)/BigWin"));
        Assert.True(Shown("Lesson (5)/Completed") && Shown("Lesson (5)/BigWin"));
        Assert.False(Shown("Lesson (1)/Completed") || Shown("Lesson (1)/BigWin"));
    }

    [Fact]
    public void StartOpensTheGameWithTheChosenLessonPlayersAndDifficulty()
    {
        Program.Start("");
        // Starting with only Spooky chosen must stay on player selection and throw nothing.
        Run("click PlayButton", "click Lesson (3)", "click Spooky", "click StartButton");
        Assert.True(Shown("PlayerSelectionUI"));
        Assert.DoesNotContain(log, line => line.StartsWith("[exception]"));
        Run("click Spooky", "click Kelly", "click hardButton", "click StartButton");
        Assert.Equal(3, Game.Manager.GetSelectedLesson());
        // The selected characters are checked as Kelly then Spooky, regardless of the order they
        // were clicked in.
        Assert.Equal(new[] { Enumerations.eCharacter.Kelly, Enumerations.eCharacter.Spooky }, Game.Manager.GetCharacterList());
        Assert.Equal("1/8", Text("Counters/Rounds"));
        Assert.Equal("Lesson 3: the 3 times table", Text("LessonNameLabel/Text"));
        // Cards exist only for the chosen characters.
        Assert.False(Shown("SilverHorseCard") || Shown("ScottCard"));
    }

    [Fact]
    public void OptionsShowHideMuteForTheNextStartAndExitAfterAWarning()
    {
        Program.Start("");
        // Two clicks on one button fire the show trigger and then the hide trigger.
        Run("click OptionsButton", "click OptionsButton");
        Assert.Equal(new[] { "show", "hide" }, Get<Animator>("Options").triggers);
        Run("click MusicButton", "click SFXButton");
        Assert.Equal("music_off", Get<Image>("MusicButton").sprite.name);
        // The restart checks that both mutes outlast it, zeroing the music and effects volumes.
        Program.Start("");
        Assert.Equal(0f, Game.Manager.audioManager.music.volume);
        Assert.Equal(0f, Game.Manager.audioManager.sfx.volume);
        Assert.True(Game.Manager.audioManager.IsMusicMuted() && Game.Manager.audioManager.AreSFXMuted());
        Run("click ExitButton");
        Assert.Equal("Do you really want to exit the game?", Text("WarningMessage/Description"));
        Run("click CancelButton");
        // Cancel closes the warning without asking the engine to quit.
        Assert.False(Shown("WarningMessage") || Engine.QuitRequested);
        Run("click ExitButton", "click ConfirmButton");
        Assert.True(Engine.QuitRequested);
        // Once the exit warning is confirmed, the camera's depth-of-field effect is off.
        Assert.False(Get<PostProcessingBehaviour>("Main Camera").profile.depthOfField.enabled);
    }
}
