using UnityEngine;

public class TestAnswerButton : AnswerButton
{
	public TestQuestions questionTester;
	
	protected override void OnButtonClicked()
		{
		questionTester.AnswerClicked(answer_data);
		}
	
	protected override void PlayOnClickSound()
		{
			// do not play sounds in test scene
		}
}
