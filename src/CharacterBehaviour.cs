using UnityEngine;

public class CharacterBehaviour : MonoBehaviour 
	{
	[HideInInspector]
	public Enumerations.eCharacter characterName;	
	[HideInInspector]
	public int play_order;
	public int correct_answers;

	private int miss_turns;
	
	protected int temp_extra_movement, perma_extra_movement,cur_overall_movement, spin_result;
	
	protected bool finished;
	public bool waiting_silverhorse;
	
	public bool is_rat;
	[Tooltip("The sprite of the character when he is a rat")]
	public Sprite rat_sprite;
	Sprite normal_sprite;
	
	protected SpriteRenderer sprite_renderer;
	
	public ParticleSystem highlightCharacter;
	
	GameObject ratParticle;
	
	void Awake()
	{
		SetOrderOfPlay();
		
		sprite_renderer = transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
		normal_sprite = sprite_renderer.sprite;
		
		highlightCharacter.gameObject.SetActive(false);
	}
	protected virtual void Start()
		{
			ratParticle = Resources.Load<GameObject>("Particles/RatTransform");
		}
	
	protected virtual int GetCharacterMovement()
		{
		return 0;
		}
	
	
	//miss a turn/turns
	public void MissTurn(int turns)
	{
		miss_turns = turns;
		Game.Manager.ui_manager.pawnsUI_window.UpdateMissedTurnEffect(miss_turns > 0,characterName);

	}
	
	public void TempMovementChange(int delta)
	{
		temp_extra_movement += delta;
		CalculateMaxMovement();
	}
	
	public void PermaMovementChange(int delta)
	{
		perma_extra_movement += delta;
		CalculateMaxMovement();
	}
	
	//Called by the character as it is moving to tell us how far it has moved since the totalMove turns had been provided by the spin
	public virtual int CalculateMaxMovement()
	{
		int total = GetCharacterMovement() + perma_extra_movement + temp_extra_movement + RatMovement();
		if (cur_overall_movement != total) 
			{ 
				Game.Manager.audioManager.ChangeMovementSFX(); 
			}
		cur_overall_movement = total;
		
		Game.Manager.ui_manager.pawnsUI_window.UpdateMovementPoints(total,characterName);
		
		return total;
	}
	
	void RefreshMissedTurns()
	{
		miss_turns--;
		if (miss_turns < 0)
		{
			miss_turns = 0;
		}
		
		Game.Manager.ui_manager.pawnsUI_window.UpdateMissedTurnEffect(miss_turns > 0,characterName);
	}
	
	void RefreshTempMovePoints()
	{
		temp_extra_movement = 0;
		CalculateMaxMovement();
	}
	
	public virtual void EndTurnOfCharacter(bool refreshPoints=false)
	{
		if(refreshPoints)
		{
			RefreshTempMovePoints();
		}
		Game.Manager.pawn_manager.NextPlayersTurn();
		highlightCharacter.gameObject.SetActive(false);
		
	}

	protected int RatMovement ()
	{
		if (is_rat == true) 
				{
						return -1;
				} 
		else return 0;
		
	}
	
	public void BecomeRat(bool turnToRat)
	{
		if(is_rat == turnToRat)
		{
			return;
		}
		
		is_rat = turnToRat;
		
		Instantiate(ratParticle,transform.position,transform.rotation);
		
		sprite_renderer.sprite = is_rat == true ? rat_sprite : normal_sprite;
		CalculateMaxMovement();
	}

	public virtual void NewTurnOfCharacter()
	{
		highlightCharacter.gameObject.SetActive(true);
		
		RefreshMissedTurns();
	}
	
	//Called by the Character when it stops moving
	public void OnStopMoving()
	{
		RefreshTempMovePoints();
		Game.Manager.pawn_manager.PawnStoppedMoving();
	}
	
	
	//Called by the Pawns Manager Next Player function
	public bool PlayThisTurn()
	{
		//If the player has to miss a turn(s) decrement the players miss counter and end turn
		if(miss_turns > 0)
		{
			RefreshMissedTurns();
			RefreshTempMovePoints();
			return false;	//Return false so we know that this player missed his turn. Pawns Manager will play the next person
		}
		
		if (finished || waiting_silverhorse)
		{
			RefreshTempMovePoints();
			return false;
		}

		NewTurnOfCharacter();
		return true;
	}	
	
	//Sets the order of the characters. this sets a number that we can go in descending order from to play
	void SetOrderOfPlay()
	{
		switch(characterName)
		{
		case Enumerations.eCharacter.SilverHorse:
			play_order = 00;
			break;
		case Enumerations.eCharacter.Spooky:
			play_order = 01;
			break;
		case Enumerations.eCharacter.Scott:
			play_order = 02;
			break;
		case Enumerations.eCharacter.Kelly:
			play_order = 03;
			break;
		}
	}

	public int GetOverallMovement ()
	{
		return Mathf.Max (0, cur_overall_movement + spin_result );
	}

	public void SetSpinResult (int result)
	{
	spin_result = result;
	}

	public void CharacterFinished()
	{
		finished = true;
	}

	public void CharacterWaitingSilverHorse (bool waiting)
	{
		waiting_silverhorse = waiting;
	}

	public bool Is_Finished() 
	{
		highlightCharacter.gameObject.SetActive(false);
		return finished;
	}
}
