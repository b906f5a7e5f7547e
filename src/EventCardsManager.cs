/*
 * Owns the event deck and takes each drawn card through the turn. The constructor builds the deck
 * and shows its size. DrawAnEventCard moves a random card into curEvent and shows it.
 * StartEventPhase then checks whether the card is playable, lets a Spooky pawn try to stop a bad
 * card, opens the spinner if the card needs a spin and activates it. Every path ends the player's
 * turn. StartEventPhase needs a prior draw, since curEvent is only set there.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class EventCardsManager
{
    /// <summary>
    /// Cards still in the deck. A drawn card is removed and never put back.
    /// </summary>
    List<EventCard> eventCards_list;

    /// <summary>
    /// The last card drawn. It stays set after its event has ended.
    /// </summary>
    EventCard curEvent;

    public EventCardsManager()
    {
        CreateEventCards();
    }

    void CreateEventCards()
    {
        eventCards_list = new List<EventCard>();

        List<Enumerations.eCharacter> charList = new List<Enumerations.eCharacter>();
        charList.Add(Enumerations.eCharacter.Kelly);
        charList.Add(Enumerations.eCharacter.Scott);
        charList.Add(Enumerations.eCharacter.SilverHorse);
        charList.Add(Enumerations.eCharacter.Spooky);
        //Skip 1 turn - all - 2 
        eventCards_list.Add(new MissTurn(charList, false, 1, 1));
        eventCards_list.Add(new MissTurn(charList, false, 1, 1));

        //Rat Curse - all - 2 
        eventCards_list.Add(new RatCurse(charList, false, 2, true));
        // With spin 2 and "not above", this curse fires only on spin results of 2 or less.
        eventCards_list[eventCards_list.Count - 1].SetSpinVariables(2, false);
        eventCards_list.Add(new RatCurse(charList, false, 2, true));
        eventCards_list[eventCards_list.Count - 1].SetSpinVariables(2, false);

        //Skip 1 turn - current - 2 
        eventCards_list.Add(new MissTurn(null, false, 3, 1));
        eventCards_list.Add(new MissTurn(null, false, 3, 1));

        //Points offset
        //Lost  5 points             - current  - 2
        eventCards_list.Add(new AffectGoldPointsNum(null, false, 4, -5));
        eventCards_list.Add(new AffectGoldPointsNum(null, false, 4, -5));

        //Won 5 points - current           - 2        
        eventCards_list.Add(new AffectGoldPointsNum(null, true, 7, 5));
        eventCards_list.Add(new AffectGoldPointsNum(null, true, 7, 5));

        //Cure all rats           - all            - 2  
        eventCards_list.Add(new RatCurse(charList, true, 8, false));
        eventCards_list.Add(new RatCurse(charList, true, 8, false));

        //Spin again           - current            - 2  
        eventCards_list.Add(new SpinAgain(null, true, 9));
        eventCards_list.Add(new SpinAgain(null, true, 9));

        //Move +1 forward permanently for all players     - all            - 2
        eventCards_list.Add(new ChangeMovement(charList, true, 10, 1, true));
        // This permanent +1 movement fires only on spin results of 3 or more.
        eventCards_list[eventCards_list.Count - 1].SetSpinVariables(3, true);
        eventCards_list.Add(new ChangeMovement(charList, true, 10, 1, true));
        eventCards_list[eventCards_list.Count - 1].SetSpinVariables(3, true);

        //Move +1 forward next turn for you           - current            - 2  
        eventCards_list.Add(new ChangeMovement(null, true, 11, 1, false));
        eventCards_list.Add(new ChangeMovement(null, true, 11, 1, false));

        //Remove bad events +
        eventCards_list.Add(new OnlyGoodEvents(null, true, 12));

        //Move +2 forward this turn for all players     - all            - 2
        eventCards_list.Add(new ChangeMovement(charList, true, 13, 2, false));
        eventCards_list.Add(new ChangeMovement(charList, true, 13, 2, false));

        //Move SH back 3 squares for 1 turn     - SH            - 2
        charList = new List<Enumerations.eCharacter>();
        // A new list is made instead of clearing the old one, because earlier cards keep a
        // reference to it. Clearing it would change their targets.
        charList.Add(Enumerations.eCharacter.SilverHorse);
        eventCards_list.Add(new ChangeMovement(charList, false, 5, -3, false));
        eventCards_list.Add(new ChangeMovement(charList, false, 5, -3, false));

        //Move Kelly back 2 squares for 1 turn     - Kelly            - 2  
        charList = new List<Enumerations.eCharacter>();
        charList.Add(Enumerations.eCharacter.Kelly);
        eventCards_list.Add(new ChangeMovement(charList, false, 6, -2, false));
        eventCards_list.Add(new ChangeMovement(charList, false, 6, -2, false));

        // The deck built above holds 25 cards.
        Game.Manager.ui_manager.UpdateEventsText(eventCards_list.Count.ToString());
    }

    #region MainFunctions

    public void DrawAnEventCard()
    {
        // With an empty deck the turn ends at once and an error is logged, with no card drawn.
        if(eventCards_list.Count == 0)
        {
            EventEnded();
            Debug.LogError("There are no cards in the event list");
            return;
        }

        // The integer Random.Range leaves out the upper bound, so every index is valid. Removing
        // the drawn card means it cannot be drawn twice.
        int randomEventInt = Random.Range(0, eventCards_list.Count);
        curEvent = eventCards_list[randomEventInt];
        eventCards_list.RemoveAt(randomEventInt);

        Game.Manager.ui_manager.eventCards_window.OpenWindow(
            curEvent.GetEventId().ToString(), curEvent.GetImageOfEvent(), curEvent.GetSFXOfEvent());

        Game.Manager.ui_manager.UpdateEventsText(eventCards_list.Count.ToString());        

        // Once the last card is drawn, the event tiles are cleared from the board.
        if (eventCards_list.Count == 0)
        {
            Game.Manager.board.RemoveAllEventsFromTiles();
        }
    }

    public void StartEventPhase()
    {
        // A card that is not playable ends the player's turn directly through the pawn manager.
        curEvent.Is_Event_Playable(CheckForSpooky, Game.Manager.pawn_manager.EndTurnOfPlayer);
    }

    void CheckForSpooky()
    {
        CharacterBehaviour player = Game.Manager.pawn_manager.GetCurrentCharacter();
        // Only negative cards give a Spooky pawn the chance to stop the event.
        if (player is Spooky && !curEvent.IsPositiveEvent())
        {
            Game.Manager.ui_manager.OpenStopEventWindow();
        }
        else
        {
            CheckForSpin();
        }
    }

    public void CheckToRemoveEventDeckUI()
    {
        // Fires when one card or none is left, so it can fire before the last card has been drawn.
        if (eventCards_list.Count <= 1)
            EventManager.TriggerEvent("EventCards_Finished");
    }

    public void CheckIfSpookyStoppedEvent(int spin_result)
    {
        // Get player as ghost and see if he ignored the event by spin result
        Spooky ghost = Game.Manager.pawn_manager.GetCurrentCharacter() as Spooky;
        // If Spooky stops the event, the turn ends after the message. Otherwise the failure
        // message continues on to the spin check.
        if (ghost.StoppedEvent(spin_result))
        {
            Game.Manager.ui_manager.simple_message.ShowMessage
                (Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_spookyIgnoredEvent"), Game.Manager.pawn_manager.EndTurnOfPlayer);
        }
        else
        {
            Game.Manager.ui_manager.simple_message.ShowSpookyFailedMessage
                (Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_spookyDidNotIgnoredEvent"), CheckForSpin);
        }
    }
    void CheckForSpin()
    {
        if (curEvent.HasToSpinForTheEvent())//open spinner
        {
            // The spin window passes its result back, and the card compares it with its own
            // threshold.
            Game.Manager.ui_manager.spin_window.OpenWindow(ActivateEventWithSpin);
        }
        else
        {
            curEvent.ActivateEvent();
        }
    }
    void ActivateEventWithSpin(int spinResult)
    {
        curEvent.CheckSpinResult(spinResult);
    }

    public void RemoveBadEvents()
    {
        // The loop runs backwards so that RemoveAt does not shift entries that have not been
        // checked yet.
        for (int i = eventCards_list.Count - 1; i >= 0; i--)
        {
            if (!eventCards_list[i].IsPositiveEvent())
            {
                eventCards_list.RemoveAt(i);
            }
        }

        Game.Manager.ui_manager.UpdateEventsText(eventCards_list.Count.ToString());
    }

    public void EventEnded()
    {
        // Every card outcome, whether played, failed or skipped, ends here with the end of the
        // player's turn.
        Game.Manager.pawn_manager.EndTurnOfPlayer();
    }

    #endregion
}
