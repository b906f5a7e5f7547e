/*
 * Event card that adds a signed amount of gold points to the current player and then ends the
 * event.
 */
using System.Collections.Generic;

public class AffectGoldPointsNum : EventCard
{
    private int delta_goldPoints;
    /// <summary>
    /// Add or remove gold points for the current player
    /// </summary>
    public AffectGoldPointsNum(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id, int _delta_goldPoints)
        : base(_affectedCharacters, _good_event, _event_id)
    {
        this.delta_goldPoints = _delta_goldPoints;
    }

    public override void ActivateEvent()
    {
        // Positive cards first clear every gold point from the board tiles, then award the delta.
        // Negative cards only subtract.
        if (good_event)
        {
            Game.Manager.board.RemoveAllGoldPointsFromTiles();
        }

        Game.Manager.game_state.GotGoldPoint(delta_goldPoints);

        Game.Manager.eventCards_manager.EventEnded();
    }

}
