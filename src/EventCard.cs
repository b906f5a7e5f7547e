/*
 * Base of every event card. It holds the targets, good or bad flag, id and spin condition, plus
 * the sprite and sound loaded by id. The manager asks Is_Event_Playable first, then calls
 * ActivateEvent directly or CheckSpinResult after a spin. Overrides of ActivateEvent end the event
 * themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class EventCard
{
    protected List<Enumerations.eCharacter> affectedCharacters;
    /// <summary>
    /// Zero means no spin is needed. A card gets a nonzero value only through SetSpinVariables.
    /// </summary>
    protected int spinNum;
    protected bool aboveSpinNumber;
    protected bool good_event;
    protected int event_id;

    protected Sprite event_image;
    protected AudioClip eventSound;

    public EventCard(List<Enumerations.eCharacter> _affectedCharacters, bool _good_event, int _event_id)
    {
        this.good_event = _good_event;
        this.event_id = _event_id;

        // Assets are found by id, so two cards with the same id show the same image and sound. A
        // missing asset leaves the field null.
        event_image = Resources.Load<Sprite>("EventCards/event" + event_id);
        eventSound = Resources.Load<AudioClip>("Sounds/EventSounds/" + event_id);

        if (_affectedCharacters == null)
            return;

        this.affectedCharacters = _affectedCharacters;
    }

    public void SetSpinVariables(int _spinNum, bool _aboveSpinNumber)
    {
        this.spinNum = _spinNum;
        this.aboveSpinNumber = _aboveSpinNumber;
    }

    public virtual void ActivateEvent()
    {
        // The base behaviour moves to the next player's turn instead of ending the event through
        // the manager.
        Game.Manager.pawn_manager.NextPlayersTurn();        
    }

    public bool HasToSpinForTheEvent()
    {
        // Any nonzero spinNum, including a negative one, asks for a spin.
        return (spinNum == 0) ? false : true;
    }

    public void CheckSpinResult(int result)
    {
        // Both comparisons include the threshold. With spinNum 3 and aboveSpinNumber true, a
        // result of 3 activates the card and a 2 ends the event with no effect.
        if (aboveSpinNumber)
        {
            if (result >= spinNum)
            {
                ActivateEvent();
            }
            else
            {
                Game.Manager.eventCards_manager.EventEnded();
            }
        }
        else
        {
            if (result <= spinNum)
            {
                ActivateEvent();
            }
            else
            {
                Game.Manager.eventCards_manager.EventEnded();
            }
        }
    }

    public bool IsPositiveEvent()
    {
        return this.good_event;
    }

    public int GetEventId()
    {
        return this.event_id;
    }

    public Sprite GetImageOfEvent()
    {
        return this.event_image;
    }

    public AudioClip GetSFXOfEvent()
    {
        return this.eventSound;
    }

    /// <summary>
    /// The base card is always playable and never calls notPlayable_callback.
    /// </summary>
    public virtual void Is_Event_Playable(UnityAction playable_callback, UnityAction notPlayable_callback)
	{
		if (playable_callback != null)
			playable_callback();
	}
}
