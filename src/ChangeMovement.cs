/*
 * Event card that changes movement, either for one turn or permanently. It targets the current
 * pawn when its list is null or empty, otherwise each listed pawn. It always ends the event
 * through the manager afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeMovement : EventCard
{
    protected int delta_movement;
    protected bool permanent;
    /// <summary>
    /// Change movement for pawns for one turn or permantly
    /// </summary>
    public ChangeMovement(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id, int _delta_movement, bool _permanent)
        : base(_affectedCharacters, _good_event, _event_id)
    {
        this.delta_movement = _delta_movement;
        this.permanent = _permanent;

    }

    public override void ActivateEvent()
    {
        CharacterBehaviour character;

        // A null or empty list means only the pawn whose turn it is. The deck's "current player"
        // cards are built with null.
        if (affectedCharacters == null || affectedCharacters.Count == 0)
        {
            character = Game.Manager.pawn_manager.GetCurrentCharacter();
            if (character != null)
            {
                if (!permanent) { character.TempMovementChange(delta_movement); }
                else { character.PermaMovementChange(delta_movement); }
            }
        }
        else
        {
            for (int i = 0; i < affectedCharacters.Count; i++)
            {
                character = Game.Manager.pawn_manager.GetSpecificCharacter(affectedCharacters[i]);
                // A character that cannot be found is skipped quietly, and the other listed pawns
                // are still changed.
                if (character != null)
                {
                    if (!permanent) { character.TempMovementChange(delta_movement); }
                    else { character.PermaMovementChange(delta_movement); }
                }
            }
        }

        // This runs even when no character was found, so the turn always ends.
        Game.Manager.eventCards_manager.EventEnded();
    }
}
