/*
 * Event card that turns pawns into rats or cures them, with cast_curse choosing which. It targets
 * the current pawn when its list is null or empty, otherwise each listed pawn. Its playability
 * check refuses a curse if any target is already a rat. In that case it shows a message and hands
 * notPlayable_callback to it. Cures are always playable.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class RatCurse : EventCard
{
    private bool cast_curse;
    /// <summary>
    /// Add or Remove Rat curse
    /// </summary>
    public RatCurse(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id, bool _cast_curse) : base(_affectedCharacters, _good_event, _event_id)
    {
        this.cast_curse = _cast_curse;
    }

    public override void ActivateEvent()
    {
        CharacterBehaviour character;

        if (affectedCharacters == null || affectedCharacters.Count == 0)//current character
        {
            character = Game.Manager.pawn_manager.GetCurrentCharacter();
            // Only pawns whose state differs are changed, so a cure skips pawns that are not rats
            // and a curse skips pawns that already are.
            if (character != null && character.is_rat != cast_curse)
                character.BecomeRat(cast_curse);
        }
        else
        {
            for (int i = 0; i < affectedCharacters.Count; i++)
            {
                character = Game.Manager.pawn_manager.GetSpecificCharacter(affectedCharacters[i]);
                if (character != null && character.is_rat != cast_curse)
                    character.BecomeRat(cast_curse);
            }
        }

        Game.Manager.eventCards_manager.EventEnded();
    }

    /// <summary>
    /// Character can't become rat if he already rat.
    /// </summary>
	public override void Is_Event_Playable(UnityAction playable_callback, UnityAction notPlayable_callback)
	{
		// Cure cards skip the check and go straight to the playable callback.
		if (cast_curse)
		{
            CharacterBehaviour character;

            if (affectedCharacters == null || affectedCharacters.Count == 0)
            {
                character = Game.Manager.pawn_manager.GetCurrentCharacter();
                if (character != null && character.is_rat)
                {
                    // notPlayable_callback is passed to the message instead of being called now.
                    // The return stops the playable callback from also running.
                    Game.Manager.ui_manager.simple_message.ShowMessage(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_arleadyRats"), notPlayable_callback);
                    return;
                }
            }
            else
            {
                // One rat among the listed pawns blocks the whole card, even if the others could
                // still be cursed.
                for (int i = 0; i < affectedCharacters.Count; i++)
                {
                    character = Game.Manager.pawn_manager.GetSpecificCharacter(affectedCharacters[i]);
                    if (character != null && character.is_rat)
                    {
                        Game.Manager.ui_manager.simple_message.ShowMessage(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_arleadyRats"), notPlayable_callback);
                        return;
                    }
                }
            }
        }

		if (playable_callback != null)
			playable_callback();
	}
}
