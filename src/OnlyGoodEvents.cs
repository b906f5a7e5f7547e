/*
 * Event card that removes every negative card left in the deck, makes the remaining event tiles
 * glow and then ends the event.
 */
using System.Collections.Generic;

public class OnlyGoodEvents : EventCard
{
    /// <summary>
    /// remove bad events from queue
    /// </summary>
    public OnlyGoodEvents(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id) : base(_affectedCharacters, _good_event, _event_id)
    {
    }
    
    public override void ActivateEvent()
    {
        Game.Manager.eventCards_manager.RemoveBadEvents();
        Game.Manager.board.AllEventsOnTilesGlow();

        Game.Manager.eventCards_manager.EventEnded();       
    }

}
