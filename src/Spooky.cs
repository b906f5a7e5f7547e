public class Spooky : CharacterBehaviour 
{
	int stop_events_spinNumber = 3;

	protected override void Start()
		{
			base.Start();
			characterName = Enumerations.eCharacter.Spooky;
		}
	
	protected override int GetCharacterMovement()
		{
		return -1;
		}

	public bool StoppedEvent(int randomNum)
		{
		return randomNum >= stop_events_spinNumber;
		}

    int MoveBonusFromKelly ()
		{
		CharacterBehaviour kelly = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Kelly);
		
		if((kelly != null) && (kelly is Kelly) && ((kelly as Kelly).IsAbilityActive()))
			{
				return 1;
			}
		
		return 0;
		}
	
	//Called by the character as it is moving to tell us how far it has moved since the totalMove turns had been provided by the spin
	public override int CalculateMaxMovement()
	{
		int total = GetCharacterMovement() + perma_extra_movement + temp_extra_movement + MoveBonusFromKelly() + RatMovement();
		
		if (cur_overall_movement != total) 
				{ 
					Game.Manager.audioManager.ChangeMovementSFX(); 
				}
		
		cur_overall_movement = total;
		
		Game.Manager.ui_manager.pawnsUI_window.UpdateMovementPoints(total, characterName);
		
		return total;

	}

	public int StopEventsNumber ()
	{
	return stop_events_spinNumber;
	}
}
