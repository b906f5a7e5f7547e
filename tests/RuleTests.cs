/*
 * Most of these tests start a scene and then call game components directly: the lessons loader,
 * the pawn manager, the board, Kelly and the static EventManager. One test instead plays two turns
 * of a real game by clicks, checking Kelly's zone and the turn order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using C = Enumerations.eCharacter;

// The rules the game rests on: saving lessons, best players, the board's ends, Kelly's zone, events.
public class RuleTests : HostTest
{
    [Fact]
    public void SavingALessonNeverDowngradesABigWinAndCountsAllBigWins()
    {
        Program.Start("");
        LessonsLoader lessons = Game.Manager.lessons_manager;
        // Saving lesson 3 as false, then true, then false leaves it only among big wins: a later
        // plain result never moves it back to completed.
        lessons.SaveLessonState(3, false);
        lessons.SaveLessonState(3, true);
        lessons.SaveLessonState(3, false);
        Assert.Equal(new[] { 3 }, lessons.bigWin_lessons);
        Assert.Empty(lessons.completed_lessons);
        // Thirteen big wins are not enough; AllLessonsCompletedBigWins only turns true at the
        // fourteenth.
        for (int i = 1; i <= 13; i++) lessons.SaveLessonState(i, true);
        Assert.False(lessons.AllLessonsCompletedBigWins());
        lessons.SaveLessonState(14, true);
        Assert.True(lessons.AllLessonsCompletedBigWins());
        // The restart reloads all 14 big wins from the file written above.
        Program.Start("");
        Assert.Equal(14, Game.Manager.lessons_manager.bigWin_lessons.Count);
    }

    [Fact]
    public void BestPlayersAreAllThoseTiedForTheMostRightAnswers()
    {
        Program.Start("game");
        Character(C.Kelly).correct_answers = 3;
        Character(C.Spooky).correct_answers = 3;
        Character(C.Scott).correct_answers = 2;
        // Sorting makes the check independent of the order GetMVP returns; Scott, with fewer right
        // answers, is left out.
        Assert.Equal(new[] { C.Kelly, C.Spooky }, Pawns.GetMVP().Select(c => c.characterName).OrderBy(c => c));
    }

    [Fact]
    public void MovesStopAtTheBoardsEnd()
    {
        Program.Start("game");
        BoardTiles board = Game.Manager.board;
        // A move from three tiles before the end towards a tile four past it yields only 2 path
        // steps, and a move to the same tile yields null.
        Assert.Equal(2, board.GetPath(Scenes.TileCount - 3, Scenes.TileCount + 4).Length);
        Assert.Null(board.GetPath(4, 4));
        // An id past the end still maps to a tile, and that tile is flagged as the last.
        Assert.True(board.GetTileWithId(Scenes.TileCount + 3).is_lastTile);
        // Highlighting 6 steps from three tiles before the end makes only the final two tiles
        // clickable.
        board.HighlightTiles(Scenes.TileCount - 3, 6);
        Assert.Equal(new[] { "tile (" + (Scenes.TileCount - 1) + ")", "tile (" + Scenes.TileCount + ")" }, ClickableTiles().Select(t => t.name));
    }

    [Fact]
    public void KellysZoneGivesSpookyOneMoreOnlyWhileSheIsInIt()
    {
        Program.Start("game");
        Kelly kelly = (Kelly)Character(C.Kelly);
        // Points stay at +0 at tiles 19 and 24 and change to -1 at tile 25.
        kelly.CheckAbilityActivation(19);
        Assert.Equal("+0", Text("SpookyCard/Points"));
        kelly.CheckAbilityActivation(24);
        Assert.Equal("+0", Text("SpookyCard/Points"));
        kelly.CheckAbilityActivation(25);
        Assert.Equal("-1", Text("SpookyCard/Points"));
    }

    [Fact]
    public void OneClickLeavesSpookyOutAndKellysZoneStillPassesTheTurn()
    {
        Program.Start("");
        // Spooky is clicked third, yet only Kelly and Scott end up in the game.
        Run("click PlayButton", "click Lesson (4)", "click Kelly", "click Scott", "click Spooky", "click StartButton");
        Assert.Equal(new[] { C.Kelly, C.Scott }, Game.Manager.GetCharacterList());
        Assert.False(Shown("SpookyCard"));
        Run("click Instruction (1)/CloseButton");
        foreach (int from in new[] { 18, 24 })
        {
            // A wrong answer passes the turn, bringing it back to Kelly.
            if (Current.characterName != C.Kelly) Answer(false);
            Pawns.GetCurrentPlayer().SetPawnOnTile(from);
            Answer(true);
            Run("click SpinButton");
            Run("click Instruction (2)/CloseButton");
            Tile target = Find("tile (" + (from + 2) + ")").GetComponent<Tile>();
            // Clearing the target tile's event keeps the landing from doing anything besides
            // Kelly's zone check.
            target.RemoveEventOnTile();
            Run("click " + target.name);
            // Landing on tile 20 turns Kelly's ability on and landing on 26 leaves it off; either
            // way the turn then passes to Scott.
            Assert.Equal(from == 18, ((Kelly)Character(C.Kelly)).IsAbilityActive());
            Assert.Equal(C.Scott, Current.characterName);
        }
        Assert.DoesNotContain(log, l => l.StartsWith("[exception]"));
    }

    [Fact]
    public void EventManagerCallsOnlyTheListenersStillListening()
    {
        int first = 0, second = 0;
        UnityEngine.Events.UnityAction one = () => first++, two = () => second++;
        // Triggering an event that has no listeners must do nothing and not throw.
        EventManager.TriggerEvent("Nobody_Listens");
        EventManager.StartListening("Rule_Test", one);
        EventManager.StartListening("Rule_Test", two);
        EventManager.TriggerEvent("Rule_Test");
        EventManager.StopListening("Rule_Test", one);
        EventManager.TriggerEvent("Rule_Test");
        EventManager.StopListening("Rule_Test", two);
        EventManager.TriggerEvent("Rule_Test");
        // The first listener ran once before it was removed; the second ran twice.
        Assert.Equal(new[] { 1, 2 }, new[] { first, second });
    }
}
