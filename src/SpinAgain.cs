/*
 * Event card that lets the current player spin again. Unlike the other cards, it starts a spin
 * instead of calling EventEnded.
 */
using System.Collections.Generic;

public class SpinAgain : EventCard
{
    /// <summary>
    /// Player spins again
    /// </summary>
    public SpinAgain(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id) : base(_affectedCharacters, _good_event, _event_id)
    {
    }
    public override void ActivateEvent()
    {
        Game.Manager.game_state.Spin();
    }
}
