/*
 * Serializable shapes for JsonUtility: a question with text, an optional image, and answers each
 * flagged correct or not.
 */
using System;

[Serializable]
public class AnswerData
{
	public string answer_text;
	public bool is_correct;
}

[Serializable]
public class QuestionData
{
	public string question_text;
	public bool is_image;
	public string image_path;
	public AnswerData[] answers;
}

[Serializable]
public class QuestionDataContainer
{
	public QuestionData[] questions_container;
}
