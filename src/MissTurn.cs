/*
 * Event card that makes the current pawn (when the list is null or empty) or each listed pawn miss
 * a set number of turns. It then ends the event through the manager. The deck always uses one
 * turn.
 */
using System.Collections.Generic;

public class MissTurn : EventCard
{
    private int turns_num;
    /// <summary>
    /// Skip X turns for the current player or the affected players
    /// </summary>
    public MissTurn(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id, int _turns_num) : base(_affectedCharacters, _good_event, _event_id)
    {
        this.turns_num = _turns_num;
    }

    public override void ActivateEvent()
    {
        CharacterBehaviour character;

        if (affectedCharacters == null || affectedCharacters.Count == 0)
        {
            character = Game.Manager.pawn_manager.GetCurrentCharacter();
            if (character != null)
            {
                character.MissTurn(turns_num);
            }
        }
        else
        {
            for (int i = 0; i < affectedCharacters.Count; i++)
            {
                // Listed characters the pawn manager cannot find are skipped without stopping the
                // loop.
                character = Game.Manager.pawn_manager.GetSpecificCharacter(affectedCharacters[i]);
                if (character != null)
                {
                    character.MissTurn(turns_num);
                }
            }
        }

        // Called even when no character was affected, so the turn still ends.
        Game.Manager.eventCards_manager.EventEnded();
    }

}
