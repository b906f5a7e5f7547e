/*
 * Drives the event cards directly against a started game and checks the results on screen. Each
 * test either builds a card and calls ActivateEvent, or puts it into the manager's private
 * curEvent field by reflection and then starts the event phase. Results are read from counters,
 * card texts, the "_EffectAmount" shading of the pawn cards, sprites and the log. Every test calls
 * StartGame first, so the pawns, the deck and the counters exist before a card acts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using C = Enumerations.eCharacter;

// The event cards' effects and conditions, played on a game started as the designer does.
public class EventCardTests : HostTest
{
    /// <summary>
    /// Passed as a card's target list, so a card's effect can be checked on each of the four pawns.
    /// </summary>
    static readonly List<C> All = new List<C> { C.Kelly, C.Scott, C.SilverHorse, C.Spooky };

    /// <summary>
    /// The lookup is by name. If curEvent is renamed, GetField returns null and every call to Draw,
    /// and the read in the deck test, throws.
    /// </summary>
    static readonly FieldInfo CurrentCard = typeof(EventCardsManager).GetField("curEvent", BindingFlags.NonPublic | BindingFlags.Instance);

    static EventCardsManager Deck { get { return Game.Manager.eventCards_manager; } }

    /// <summary>
    /// Sets the card held in curEvent. The StartEventPhase calls in these tests then work on this
    /// chosen card and not on one drawn from the deck.
    /// </summary>
    static void Draw(EventCard card) { CurrentCard.SetValue(Deck, card); }

    /// <summary>
    /// Reads a float from the material of the pawn card's Image: 1 while that pawn is shaded, 0
    /// once it is not, as the first test checks.
    /// </summary>
    static float Shading(string card) { return Engine.Find(card).GetComponent<UnityEngine.UI.Image>().material.floats["_EffectAmount"]; }

    [Fact]
    public void AMissedTurnShadesTheCardAndSkipsThePawnNextRound()
    {
        StartGame();
        // Acts on SilverHorse, the first in play order (SilverHorse, Spooky, Scott, Kelly). Its
        // card is shaded, and the turn is already with Spooky once a second has passed.
        new MissTurn(null, false, 3, 1).ActivateEvent();
        Run("wait 1");
        Assert.Equal(1f, Shading("SilverHorseCard"));
        Assert.Equal(C.Spooky, Current.characterName);
        Answer(false);
        Answer(false);
        Answer(false);
        // Spooky, Scott and Kelly each answer wrongly, so round 2 starts. SilverHorse misses that
        // turn, so Spooky is current again and the shading is gone.
        Assert.Equal("2/10", Text("Counters/Rounds"));
        Assert.Equal(C.Spooky, Current.characterName);
        Assert.Equal(0f, Shading("SilverHorseCard"));
    }

    [Fact]
    public void TheRatCurseFallsOnLowSpinsCannotBeCastOnRatsAndIsCured()
    {
        StartGame();
        EventCard curse = new RatCurse(All, false, 2, true);
        // The threshold is 2. The spin of 3 below leaves every pawn as it was; the spin of 2 after
        // it turns all four into rats.
        curse.SetSpinVariables(2, false);
        Assert.True(curse.HasToSpinForTheEvent());
        curse.CheckSpinResult(3);
        Assert.DoesNotContain(All, c => Character(c).is_rat);
        curse.CheckSpinResult(2);
        Assert.True(All.All(c => Character(c).is_rat));
        // SilverHorse starts at +1. It reads +0 as a rat, and +1 again once it is cured below.
        Assert.Equal("+0", Text("SilverHorseCard/Points"));
        Assert.Equal("rat", Character(C.Kelly).transform.FindChild("Sprite").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("RatTransform"));
        bool played = false, refused = false;
        // A pawn is already a rat here, so only the refusal callback runs, and only after OK
        // closes the message.
        curse.Is_Event_Playable(() => played = true, () => refused = true);
        Assert.Equal("Someone is a rat already, so the curse cannot be cast.", Text("MessagePopUp/Description"));
        Run("click OkButton");
        Assert.True(refused && !played);
        // A RatCurse built with true as its second argument undoes the curse for every listed
        // pawn.
        new RatCurse(All, true, 8, false).ActivateEvent();
        Assert.DoesNotContain(All, c => Character(c).is_rat);
        Assert.Equal("+1", Text("SilverHorseCard/Points"));
    }

    [Fact]
    public void GoldCardsClampTheCountAndAWinClearsTheBoardsGold()
    {
        StartGame();
        // Five points taken from a count of 0 leave it at 0, not below, and play the BananaLoss
        // effect.
        new AffectGoldPointsNum(null, false, 4, -5).ActivateEvent();
        Assert.Equal("0/5", Text("Counters/GoldPoints"));
        Assert.True(Shown("BananaLoss"));
        // From 0, adding 5 reaches the top of 5/5. Every gold tile is then cleared from the board,
        // so the further point below cannot raise the count past 5.
        new AffectGoldPointsNum(null, true, 7, 5).ActivateEvent();
        Assert.Equal("5/5", Text("Counters/GoldPoints"));
        Assert.Empty(TilesShowing("GoldPoint"));
        Game.Manager.game_state.GotGoldPoint(1);
        Assert.Equal("5/5", Text("Counters/GoldPoints"));
    }

    [Fact]
    public void MovementCardsChangeOneTurnOrForGoodAndTheGoodOneNeedsASpinOfThree()
    {
        StartGame();
        // A change of 2 on this card raises SilverHorse from +1 to +3 and Spooky from -1 to +1.
        new ChangeMovement(All, true, 13, 2, false).ActivateEvent();
        Assert.Equal("+3", Text("SilverHorseCard/Points"));
        Assert.Equal("+1", Text("SpookyCard/Points"));
        // After one wrong answer, Spooky reads -1 again: that change lasted one turn.
        Answer(false);
        Assert.Equal("-1", Text("SpookyCard/Points"));
        EventCard boots = new ChangeMovement(All, true, 10, 1, true);
        // Threshold 3: the spin of 2 leaves Spooky at -1, and the spin of 3 adds 1 for good,
        // giving +0.
        boots.SetSpinVariables(3, true);
        boots.CheckSpinResult(2);
        Assert.Equal("-1", Text("SpookyCard/Points"));
        boots.CheckSpinResult(3);
        Assert.Equal("+0", Text("SpookyCard/Points"));
        new ChangeMovement(new List<C> { C.SilverHorse }, false, 5, -3, false).ActivateEvent();
        Assert.Equal("+1", Text("SilverHorseCard/Points"));
    }

    [Fact]
    public void SpinAgainOpensTheSpinAndOnlyGoodEventsEmptiesTheDeckOfBadCards()
    {
        StartGame();
        // The card opens the spin at once, so the spin button shows.
        new SpinAgain(null, true, 9).ActivateEvent();
        Assert.True(Shown("SpinUI/SpinButton"));
        // 13 of the 25 cards are positive (see the deck test), so removing the 12 bad ones leaves
        // 13.
        new OnlyGoodEvents(null, true, 12).ActivateEvent();
        Assert.Equal("13", Text("Counters/Events"));
        // The event tiles still on the board all show their Glow.
        Assert.True(TilesShowing("EventSprite").All(i => Shown("tile (" + i + ")/EventSprite/Glow")));
    }

    [Fact]
    public void SpookyMaySpinToStopABadCardButNotAGoodOne()
    {
        StartGame();
        // One wrong answer makes Spooky current before the first draw.
        Answer(false);
        // The card built with true opens no popup and applies its +5 at once.
        Draw(new AffectGoldPointsNum(null, true, 7, 5));
        Deck.StartEventPhase();
        Assert.False(Shown("MessagePopUp"));
        Assert.Equal("5/5", Text("Counters/GoldPoints"));
        Answer(false);
        Answer(false);
        Answer(false);
        // The three wrong answers move the turn on before the bad card, built with false, is
        // drawn.
        Draw(new AffectGoldPointsNum(null, false, 4, -5));
        Deck.StartEventPhase();
        Assert.Equal("Spooky can stop this bad card: spin 3 or more.", Text("MessagePopUp/Description"));
        Run("click OkButton");
        // A spin of 2 is below the 3 the message asks for, so the card goes through.
        Deck.CheckIfSpookyStoppedEvent(2);
        Assert.Equal("Spooky could not stop the card.", Text("MessagePopUp/Description"));
        Assert.Equal("SpookyBad", Get<UnityEngine.UI.Image>("MessagePopUp/Portrait").sprite.name);
        Run("click OkButton");
        // The -5 applies only after OK: 5/5 drops to 0/5. Scott, who comes after Spooky in play
        // order, is then current.
        Assert.Equal("0/5", Text("Counters/GoldPoints"));
        Assert.Equal(C.Scott, Current.characterName);
    }

    [Fact]
    public void TheDeckHoldsTwentyFiveCardsDrawnOnceEachAndThenItIsEmpty()
    {
        StartGame();
        // The first event tile is kept so that a marker can be laid on it again once the board has
        // been cleared.
        int eventTile = TilesShowing("EventSprite").First();
        HashSet<EventCard> drawn = new HashSet<EventCard>();
        // HashSet.Add returns false on a repeat, so each of the 25 draws has to give a card not
        // drawn before.
        for (int i = 0; i < 25; i++)
        {
            Deck.DrawAnEventCard();
            Assert.True(drawn.Add((EventCard)CurrentCard.GetValue(Deck)));
        }
        Assert.Equal("0", Text("Counters/Events"));
        // A second of game time lets the markers fade out. An empty deck leaves no event tile
        // showing.
        Run("wait 1");
        Assert.Empty(TilesShowing("EventSprite"));
        // An event laid again on a cleared tile shows its marker.
        Get<Tile>("tile (" + eventTile + ")").AddTileType(Enumerations.eTileType.eventTile);
        Assert.Equal(1f, Get<SpriteRenderer>("tile (" + eventTile + ")/EventSprite").color.a);
        // Of the 25 cards, 13 are positive and 12 are not.
        Assert.Equal(13, drawn.Count(c => c.IsPositiveEvent()));
        Deck.DrawAnEventCard();
        // A 26th draw logs this error; it does not throw.
        Assert.Contains("[error] There are no cards in the event list", log);
    }
}
