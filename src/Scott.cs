/*
 * Scott can hand out movement points he did not use. Pawn.MoveToTile calls ScottMoved with the
 * path length, storing the leftover movement; a new turn resets it to zero. At turn end, if points
 * remain, another unfinished player exists and the answer wasn't wrong, the choose-player window
 * opens instead of ending the turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scott : CharacterBehaviour 
	{
	int remaining_tiles_num;

	protected override void Start()
		{
			base.Start();
			characterName = Enumerations.eCharacter.Scott;
		}
	
	public void ScottMoved (int tilesMoved)
		{
		// Leftover is allowed movement minus tiles walked, e.g. overall 4 and a 3-tile path leaves
		// 1 point.
		remaining_tiles_num = GetOverallMovement() - tilesMoved;
		}
	
	public override void EndTurnOfCharacter (bool wrongAnswer = false)
	{
		// Otherwise wrongAnswer is forwarded as the base refresh flag, so a wrong answer also
		// clears temporary movement.
		if(CanGivePointsToPlayers() && wrongAnswer == false)
		{
			Game.Manager.ui_manager.choosePlayer_window.OpenWindow();
			highlightCharacter.gameObject.SetActive(false);
		}
		else base.EndTurnOfCharacter(wrongAnswer);
	}
	
	
	bool CanGivePointsToPlayers ()
	{
		List < CharacterBehaviour > players_left;
		players_left = Game.Manager.pawn_manager.PlayersThatHaventFinished();
		bool canGivePointsToSomeone = false;
		
		for (int i = 0; i < players_left.Count; i++) 
		{
			if (players_left[i].characterName == Enumerations.eCharacter.Scott) {continue;}
			
			canGivePointsToSomeone = true;
			break;
		}
		
		// Both conditions are needed: leftover points and at least one unfinished character other
		// than Scott.
		return (PointsRemaining () > 0 && canGivePointsToSomeone);
	}

	public override void NewTurnOfCharacter ()
	{
		remaining_tiles_num = 0;
		base.NewTurnOfCharacter();
	}

	public int PointsRemaining ()
	{
		return remaining_tiles_num;
	}
}
