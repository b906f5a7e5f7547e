/*
 * Spawns the chosen characters, keeps them in play order and tracks whose turn it is, moving the
 * current pawn and resolving the tile it stops on. It starts on "Board_Build", which spawns and
 * orders the pawns, computes their movement and fires "PawnManager_Ready". players is created in
 * Start, so that event must arrive afterwards. Turn changes go through NextPlayersTurn, which
 * tells GameState whether a turn or a whole round ended. Other characters are held back from the
 * last tile until SilverHorse has finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class PawnManager : MonoBehaviour {

    /// <summary>
    /// Index into players; it wraps to 0 at the end of each round.
    /// </summary>
    private int player_token;//identify who is playing this turn
    private List<Pawn> players;
    [Tooltip("This list should contain the prefab of each characterofthe game")]
    public List<GameObject> player_prefabs;

    void Start()
    {
        Game.Manager.pawn_manager = this;
        players = new List<Pawn>();
    }
    
    private void InitializePawnManager()
    {
        SpawnPlayers();
        ArrangePlayerOrder();
        UpdateAllPawnMovement();
        //Notify the game ready to set up
        EventManager.TriggerEvent("PawnManager_Ready");
    }

    private void SpawnPlayers()
    {
        //spawn the selected characters
        GameObject player;
        List<Enumerations.eCharacter> game_characters = Game.Manager.GetCharacterList();

        // Any value other than Spooky, Kelly or Scott loads the SilverHorse prefab. Each pawn
        // starts on tile 0, and players[i] is the pawn just added because the list starts empty.
        for(int i = 0; i < game_characters.Count; i++)
        {
            switch (game_characters[i])
            {
                case Enumerations.eCharacter.Spooky:
                    player = (GameObject)Instantiate(Resources.Load("Characters/Spooky"));
                    break;
                case Enumerations.eCharacter.Kelly:
                    player = (GameObject)Instantiate(Resources.Load("Characters/Kelly"));
                    break;
                case Enumerations.eCharacter.Scott:
                    player = (GameObject)Instantiate(Resources.Load("Characters/Scott"));
                    break;
                default:
                    player = (GameObject)Instantiate(Resources.Load("Characters/SilverHorse"));
                    break;
            }
            players.Add(player.GetComponent<Pawn>());
            players[i].SetPawnOnTile(0);
        }
    }

    private void ArrangePlayerOrder()
    {
        // Turn order follows each character's play_order, lowest first.
        players.Sort(delegate (Pawn p1, Pawn p2)
        {
            return p1.character_behaviour.play_order.CompareTo(p2.character_behaviour.play_order);
        });
    }

    public List<CharacterBehaviour> GetMVP()
    {
        // Sorts the shared players list in place by correct answers, lowest first, so afterwards
        // player_token indexes this new order.
        List<CharacterBehaviour> mvps = new List<CharacterBehaviour>();
        //Sort list by max correct answers
        players.Sort(delegate (Pawn p1, Pawn p2) {
            return p1.character_behaviour.correct_answers.CompareTo(p2.character_behaviour.correct_answers);
        });
        //add first one of this list to mvps
        mvps.Add(players[players.Count - 1].character_behaviour);
        //get last element in list and check if it isnt greater than the first one in mvps, if it isnt then, repeat to the next
        for (int i = players.Count-2; i>=0; i--)
        {
            // Walks down from the top score and collects ties. Scores 2, 5, 3, 5 sort to 2, 3, 5,
            // 5, and both characters with 5 are returned.
            if(players[i].character_behaviour.correct_answers == mvps[0].correct_answers)
            {
                mvps.Add(players[i].character_behaviour);
            }
            else
            {
                break;
            }
        }
        //return list of most valuable players
        return mvps;
    }

    public void EndTurnOfPlayer()
    {
        GetCurrentCharacter().EndTurnOfCharacter(false);
    }
    public void PlayerAnsweredWrong()
    {
        GetCurrentCharacter().EndTurnOfCharacter(true);
    }
    public void PlayerCantMove()
    {
        GetCurrentCharacter().EndTurnOfCharacter(true);
    }

    public void NextPlayersTurn()
    {
        player_token += 1;
        // With four players, token 3 becomes 0, which ends the round; any other value only ends
        // the turn.
        player_token = player_token % players.Count;
        if (player_token == 0)
        {
            Game.Manager.game_state.EndRound();
        }
        else
        {
            Game.Manager.game_state.EndTurn();
        }
    }

    public void MoveCurrentPlayer(int tileId)
    {
        bool toTheLastTile = Game.Manager.board.GetTileWithId(tileId).is_lastTile;
        bool oneTileBackOfTheLast = false;
        // GetTileWithId clamps, so this lookup cannot run past the board.
        if (!toTheLastTile)
            oneTileBackOfTheLast = Game.Manager.board.GetTileWithId(tileId + 1).is_lastTile;

        if(toTheLastTile || oneTileBackOfTheLast)
        {
            if (GetCurrentCharacter().characterName != Enumerations.eCharacter.SilverHorse)
            {
                SilverHorse silverHorse = GetSpecificCharacter(Enumerations.eCharacter.SilverHorse) as SilverHorse;
                // GetSpecificCharacter returns null when SilverHorse is not playing, and the as
                // cast yields null for any other type. The hold-back therefore applies only while
                // a SilverHorse is in the game and unfinished.
                if(silverHorse != null && !silverHorse.Is_Finished())
                {
                    // A move aimed at the last tile stops one tile short, and the character is
                    // marked as waiting for SilverHorse.
                    if (toTheLastTile)
                        tileId--;
                    GetCurrentCharacter().CharacterWaitingSilverHorse(true);
                }
            }
        }
        players[player_token].MoveToTile(tileId);
    }

    public void SilverHorseFinished()
    {
        for (int i = 0; i < players.Count; i++)
            players[i].character_behaviour.CharacterWaitingSilverHorse(false);
    }
    
    public void UpdatePawnsUI()
    {
        Game.Manager.ui_manager.pawnsUI_window.UpdateCurrentPlayerUI(player_token);
    }

    public void PawnStoppedMoving()
    {
        // The stop is resolved in order: finishing on the last tile, then collecting a gold point,
        // then either an event card or the end of the turn.
        Tile tile = Game.Manager.board.GetTileWithId(GetCurrentPlayerTile());
        if (tile.is_lastTile)
        {
            Game.Manager.audioManager.CastleTileSFX();
            GetCurrentCharacter().CharacterFinished();
            // When every character has finished, the win is already scheduled and no further tile
            // handling happens.
            if (HaveCharactersFinished())
                return;
        }
        if (tile.GoldPointOnTile())
        {
            Game.Manager.audioManager.BananaTileSFX();
            tile.RemoveGoldPoint();
            Game.Manager.game_state.GotGoldPoint(1);
        }
        if (tile.EventOnTile())
        {
            Game.Manager.audioManager.MysteryTileSFX();
            Game.Manager.ui_manager.EnableEventCards();
        }
        else
        {
            EndTurnOfPlayer();
        }
    }

    private bool HaveCharactersFinished()
    {
        for (int i = 0; i < players.Count; i++)
        {
            if (!players[i].character_behaviour.Is_Finished())
            {
                return false;
            }
        }
        // Scheduled two seconds ahead through Invoke, so it does not fire while the time scale is
        // zero.
        Invoke("WonGame", 2.0f);
        return true;
    }


    public List<CharacterBehaviour> PlayersThatHaventFinished()
    {
        List<CharacterBehaviour> pendingPlayers = new List<CharacterBehaviour>();
        for (int i = 0; i < players.Count; i++)
        {
            if (!players[i].character_behaviour.Is_Finished())
            {
                pendingPlayers.Add(players[i].character_behaviour);
            }
        }
        return pendingPlayers;
    }

    private void WonGame()
    {
        Game.Manager.game_state.WonGame();
    }

    public void ScottGivesMovePoints(Enumerations.eCharacter targetCharacter)
    {
        // Scott's remaining points go to the target character as a temporary movement change, and
        // then the turn passes on.
        int remainingPoints = (Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Scott) as Scott).PointsRemaining();
        Game.Manager.pawn_manager.GetSpecificCharacter(targetCharacter).TempMovementChange(remainingPoints);
        NextPlayersTurn();
    }

    public int GetCurrentPlayerTile()
    {
        return players[player_token].GetTileId();
    }
    public CharacterBehaviour GetCurrentCharacter()
    {
        return players[player_token].character_behaviour;
    }
    public Pawn GetCurrentPlayer()
    {
        return players[player_token];
    }
    public CharacterBehaviour GetSpecificCharacter(Enumerations.eCharacter character)
    {
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].character_behaviour.characterName == character)
            {
                return players[i].character_behaviour;
            }
        }
        // Callers must handle null when the character is not playing.
        Debug.LogWarning("No player found with this behaviour");
        return null;
    }

    public void UpdateAllPawnMovement()
    {
        for (int i = 0; i < players.Count; i++)
        {
            // Recomputes each character's maximum movement.
            players[i].character_behaviour.CalculateMaxMovement();
        }
    }

   
    private void OnEnable()
    {
        EventManager.StartListening("Board_Build", InitializePawnManager);
    }
    private void OnDisable()
    {
        EventManager.StopListening("Board_Build", InitializePawnManager);
    }

}
