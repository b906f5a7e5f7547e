/*
 * Runs the turn and round loop of a match: it counts rounds, gold points and answers, and chooses
 * between the next turn, a new round, a spin or the end of the game. "PawnManager_Ready" asks the
 * text controller to load questions, and StartGame runs on "Questions_Ready". A correct answer
 * leads to a spin whose total movement is shown as highlighted tiles. A wrong answer or zero
 * movement ends the current character's turn through PawnManager. The game is lost when questions
 * run out or the last round ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameState : MonoBehaviour {

    private int current_round;
    /// <summary>
    /// StartGame replaces this with the difficulty's round count.
    /// </summary>
    private int max_rounds = 5;
    private int max_gold_points;
    private int current_gold_points;
    private int correct_answers;
    private int incorrect_answers;
    
    public void StartGame()
    {
        Game.Manager.game_state = this;
        max_rounds = Game.Manager.GetMaxRounds();
        Game.Manager.ui_manager.EnableQuestionCards();
        Game.Manager.pawn_manager.GetCurrentCharacter().NewTurnOfCharacter();
        current_round = 1;
        current_gold_points = 0;
        max_gold_points = 5;
        // Round and gold texts use the form "current/max", for example "1/10".
        Game.Manager.ui_manager.UpdateRoundsText(current_round.ToString() + "/" + max_rounds.ToString());
        Game.Manager.ui_manager.UpdateGoldPointsText(current_gold_points.ToString() + "/" + max_gold_points.ToString());
        Game.Manager.ui_manager.ingame_instuction.ShowInstruction(0);
    }

    public void EndTurn()
    {
        CheckQuestionsNumber();
    }

    public void EndRound()
    {
        CheckTurns();
    }

    public void NewRound()
    {
        current_round++;
        Game.Manager.ui_manager.UpdateRoundsText(current_round.ToString() + "/" + max_rounds.ToString());
        CheckQuestionsNumber();
        //notify of last 2 rounds
        if(current_round == (max_rounds - 2))
        {
            // With 10 rounds, this notice appears when round 8 starts.
            Game.Manager.ui_manager.ingame_instuction.ShowInstruction(2);
        }
    }

    private void CheckQuestionsNumber()
    {
        // A turn only continues while questions remain; an empty deck ends the game as a loss.
        if (Game.Manager.questions_manager.QuestionsNumber() > 0)
        {
            Game.Manager.pawn_manager.UpdatePawnsUI();
            return;
        }
        GameOver();
    }

    public void PawnsUIUpdated()
    {
        CharacterBehaviour current_character = Game.Manager.pawn_manager.GetCurrentCharacter();
        if (current_character.PlayThisTurn())
        {
            Game.Manager.ui_manager.EnableQuestionCards();
        }else
        {
            if (current_character.waiting_silverhorse)
            {
                Game.Manager.ui_manager.simple_message.ShowMessage(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_waitingSHorse"), Game.Manager.pawn_manager.NextPlayersTurn);
            }else
            {
                Game.Manager.pawn_manager.NextPlayersTurn();
            }
        }
        
    }

    private void CheckTurns()
    {
        // The game lasts max_rounds rounds: ending round 10 of 10 ends the game, while ending
        // round 9 starts round 10.
        if(current_round >= max_rounds)
        {
            GameOver();
        }else
        {
            NewRound();
        }
    }

    public void GotGoldPoint(int goldPoints)
    {
        current_gold_points += goldPoints;
        // Points are clamped to 0..max_gold_points. At 4 of 5, adding 3 gives 5; at 2, subtracting
        // 3 gives 0.
        current_gold_points = Mathf.Max(0, current_gold_points); //if less than 0
        current_gold_points = Mathf.Min(max_gold_points, current_gold_points); //if more than max gold points
        // The lost-all effect depends on the change, not the total: only a change of exactly -5
        // plays it, even when a smaller loss also reaches zero.
        if(goldPoints == -(max_gold_points))
        {
            Game.Manager.ui_manager.goldPointFx.LostAllGoldPoints();
        }
        Game.Manager.ui_manager.UpdateGoldPointsText(current_gold_points.ToString() + "/" + max_gold_points.ToString());
    }

    public void AfterQuestionAnswered(bool correct)
    {
        if (!correct)
        {
            incorrect_answers++;
            Game.Manager.pawn_manager.PlayerAnsweredWrong();
        }
        else
        {
            correct_answers++;
            // This per-character count feeds PawnManager.GetMVP.
            Game.Manager.pawn_manager.GetCurrentCharacter().correct_answers++;
            Spin();
        }
    }

    /*------------------------------- SPIN -------------------------------*/
    public void Spin()
    {
        Game.Manager.ui_manager.spin_window.OpenWindow(EndSpin);
    }
    public void EndSpin(int result)
    {
        Game.Manager.pawn_manager.GetCurrentCharacter().SetSpinResult(result);

        // The spin value is stored first, then result is replaced by the character's overall
        // movement. That total, not the raw spin, is what gets highlighted.
        result = Game.Manager.pawn_manager.GetCurrentCharacter().GetOverallMovement();

        HighlightMovement(result);

        Game.Manager.ui_manager.spin_window.CloseWindow();
    }
    private void HighlightMovement(int tilesNum)
    {
        if (tilesNum > 0)
        {
            Game.Manager.ui_manager.ingame_instuction.ShowInstruction(1);
            Game.Manager.board.HighlightTiles(Game.Manager.pawn_manager.GetCurrentPlayerTile(), tilesNum);
        }
        else
        {
            // Zero or negative movement ends the turn without a move.
            Game.Manager.pawn_manager.PlayerCantMove();
        }
    }

    /*------------------------------- END SPIN -------------------------------*/

    public void GameOver()
    {
        Game.Manager.audioManager.StopMusic();
        // Invoke runs on scaled time, so the screen waits 1.5 seconds of game time while
        // "Game_Ended" fires at once.
        Invoke("ShowLoseScreen", 1.5f);
        EventManager.TriggerEvent("Game_Ended");
    }

    public void WonGame()
    {
        Game.Manager.audioManager.StopMusic();
        Invoke("ShowWinningScreens", 1.5f);
        EventManager.TriggerEvent("Game_Ended");
    }

    private void ShowLoseScreen()
    {
        Game.Manager.ui_manager.gameEnd_window.Lose(current_round.ToString(), correct_answers.ToString(), incorrect_answers.ToString());
    }
    private void ShowWinningScreens()
    {
        // A big win needs the gold points to be at the maximum.
        bool bigWin = (current_gold_points == max_gold_points);
        Game.Manager.WonGameLessonCompleted(bigWin);
        Game.Manager.ui_manager.gameEnd_window.Win(current_round.ToString(), correct_answers.ToString(), incorrect_answers.ToString(), current_gold_points.ToString(), bigWin, Game.Manager.pawn_manager.GetMVP());
    }


    private void LoadQuestionsText()
    {
        Game.Manager.text_data_controller.LoadQuestions();
    }
    private void OnEnable()
    {
        EventManager.StartListening("PawnManager_Ready", LoadQuestionsText);
        EventManager.StartListening("Questions_Ready", StartGame);
    }
    private void OnDisable()
    {
        EventManager.StopListening("PawnManager_Ready", LoadQuestionsText);
        EventManager.StopListening("Questions_Ready", StartGame);
    }
}
