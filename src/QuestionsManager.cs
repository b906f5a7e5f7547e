/*
 * Holds the shuffled question deck. On "Questions_Loaded" it copies the localized questions,
 * shuffles them and fires "Questions_Ready". Each draw shows and removes the top question and
 * keeps the on-screen count current.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestionsManager : MonoBehaviour {

    private List<QuestionData> questions;

    [Tooltip("The window that shows the questions and answer in the game")]
    public QuestionWindow questions_ui;

    void Awake()
    {
        Game.Manager.questions_manager = this;
    }

    private void InitQuestions()
    {
        FillQuestionList();
        EventManager.TriggerEvent("Questions_Ready");
    }

    public void FillQuestionList()
    {
        questions = new List<QuestionData>();
        questions.AddRange(Game.Manager.text_data_controller.GetLocalizedQuestions());
        // shuffle decklist
        ShuffleQuestions();
        Game.Manager.ui_manager.UpdateQuestionsText(QuestionsNumber().ToString());
    }

    private void ShuffleQuestions()
    {
        // The same Fisher–Yates pass as the board uses; integer Random.Range excludes the upper
        // bound.
        for (int i = 0; i < questions.Count; i++)
        {
            QuestionData temp = questions[i];
            int random = Random.Range(i, questions.Count);
            questions[i] = questions[random];
            questions[random] = temp;
        }
    }

    public void ShowAQuestion()
    {
        // The deck must not be empty here; GameState only continues a turn while QuestionsNumber
        // is above zero.
        questions_ui.OpenWindow(questions[0]);
        questions.RemoveAt(0);
        Game.Manager.ui_manager.UpdateQuestionsText(QuestionsNumber().ToString());
    }

    public int QuestionsNumber()
    {
        return questions.Count;
    }

    public void CheckToRemoveQuestionDeckUI()
    {
        // Fires once one card or fewer remains.
        if(questions.Count <= 1)
        {
            EventManager.TriggerEvent("QuestionsCards_Finished");
        }
    }

    void OnEnable()
    {
        EventManager.StartListening("Questions_Loaded", InitQuestions);
    }
    void OnDisable()
    {
        EventManager.StopListening("Questions_Loaded", InitQuestions);
    }
}
