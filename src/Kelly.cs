/// <summary>
/// Kelly's ability is on while the current player's tile at her turn's end lies within tiles 19 to
/// 24. Each on/off switch makes Spooky recalculate its movement, since Spooky's total adds one
/// while this ability is active.
/// </summary>
public class Kelly : CharacterBehaviour 
	{
	int tile_id_min;
	int tile_id_max;
	bool is_ability_on;
	
	protected override void Start()
		{
			base.Start();
			characterName = Enumerations.eCharacter.Kelly;
			tile_id_min = 19;
			tile_id_max = 24;
		}
	
	public override void EndTurnOfCharacter (bool wrongAnswer = false)
	{
		CheckAbilityActivation(Game.Manager.pawn_manager.GetCurrentPlayerTile());
		
		base.EndTurnOfCharacter (wrongAnswer);
	}
	
	public void CheckAbilityActivation(int tile_id)
	{
		// Outside the inclusive range the ability turns off; Spooky is recalculated only when the
		// state actually changes, e.g. tile 25 after tile 20.
		if((tile_id < tile_id_min) || (tile_id > tile_id_max))
			{
				if (is_ability_on == true)
				{
					is_ability_on = false;
					CharacterBehaviour spooky = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Spooky);
					if (spooky != null) { spooky.CalculateMaxMovement(); }
				}
				return;
			}
		
		if(is_ability_on == false)					
			{
			is_ability_on = true;
			CharacterBehaviour spooky = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Spooky);
			if (spooky != null) { spooky.CalculateMaxMovement(); }
			}
	}

	public bool IsAbilityActive ()
	{
		return is_ability_on;
	}
	}
