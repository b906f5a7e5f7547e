/// <summary>
/// SilverHorse gets a base movement of 1 and, when finished, notifies the pawn manager before
/// ending its turn normally.
/// </summary>
public class SilverHorse : CharacterBehaviour 
	{
	
	protected override void Start()
		{
			base.Start();
			characterName = Enumerations.eCharacter.SilverHorse;
		}
	

		protected override int GetCharacterMovement()
		{
		return 1;
		}

		public override void EndTurnOfCharacter (bool wrongAnswer = false)
		{
			if(finished == true)
			{
				Game.Manager.pawn_manager.SilverHorseFinished();
			}
			
			base.EndTurnOfCharacter (wrongAnswer);
		}
		
	}
