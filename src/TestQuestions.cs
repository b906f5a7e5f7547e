using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TestQuestions : MonoBehaviour 
	{
	public TextMeshProUGUI question;
	public TextMeshProUGUI correct_answer;

	public RawImage questionImage;

	public AnswerButton[] buttons;
	
	QuestionData question_data;
	
	bool is_correct;
		Rect bounds;
		string dataAsJson;
		List < QuestionData > localized_question_data = new List < QuestionData >( );
		int curQuestion;
		
		int lesson = 1;
		int max_lesson = 14;

	void Awake()
	{
		bounds  = new Rect(0,0,questionImage.rectTransform.rect.width,questionImage.rectTransform.rect.height );
	}

		void Start()
		{
			LoadLesson();
			correct_answer.text = "lesson:" + lesson + " , question " + curQuestion +"/" + localized_question_data.Count;

		}

		void Update()
		{
			//curLesson
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				lesson--;
				if(lesson < 1)
				{
				lesson = max_lesson;
				}

				LoadLesson();
				correct_answer.text = "lesson:" + lesson + " , question " + curQuestion +"/" + localized_question_data.Count;

			}
			else if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				lesson++;
				
				if(lesson > max_lesson)
				{
					lesson = 1;
				}

				LoadLesson();
				correct_answer.text = "lesson:" + lesson + " , question " + curQuestion +"/" + localized_question_data.Count;

			}
			if(Input.GetKeyDown(KeyCode.Q))
			{
				ShowQuestion();
			}

		}
		


	//Called from someone else in the scene when they want us to open and use this window
	public void OpenWindow(QuestionData qData)
	{
		question_data = qData;
		
		UpdateQuestion(qData);
		UpdateButtons(qData.answers);
	}

	void UpdateQuestion (QuestionData q)
	{
		if (q.is_image == true) {
			question.text = q.question_text;
			if (q.question_text != string.Empty) { question.gameObject.SetActive (true); }
			StartCoroutine ("ILoadQuestionImage");
		}

		else
						{
				question.text = q.question_text;
				if(q.question_text != string.Empty){question.gameObject.SetActive(true);}
				}


	}

	IEnumerator ILoadQuestionImage ()
	{
		//Build the path of the image within the streaming assets.
		string imageDirectory = Path.Combine(Application.streamingAssetsPath + "/QuestionImages"+"/" +lesson.ToString()+"/", question_data.image_path);
		Texture2D texture = new Texture2D (2, 2);
				//If the directory has special characters (a url)
				if (imageDirectory.Contains ("://")) {
						//Create a WWW item and download the image data.
						//The image data will then be stored within the "www" item
						WWW www = new WWW (imageDirectory);
						
						//Wait for the www item to complete its request
						yield return www;

						//Set the texture in the www
						www.LoadImageIntoTexture (texture);
						www.Dispose ();
				}

				//If we don't have a special character (its on the harddrive)
				else {
						texture = Resources.Load<Texture2D> ("QuestionImages/" + lesson.ToString() +"/"+ question_data.image_path.Replace (".jpg", string.Empty));
				}

				questionImage.texture = texture;
		ResizeRawImageTexture();
		questionImage.gameObject.SetActive (true);

	}

	void ResizeRawImageTexture ()
	{
		float finalWidth = 0.0f, finalHeight = 0.0f;

		float widthToHeightRatio = (float)questionImage.texture.width / questionImage.texture.height;
		
		finalHeight = bounds.height;
		finalWidth = finalHeight * widthToHeightRatio;
		
		if (finalWidth > bounds.width) 
			{
			finalWidth = bounds.width;
			finalHeight = finalWidth / widthToHeightRatio;
			}
		
		questionImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,finalWidth);
		questionImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,finalHeight);
	}

	void UpdateButtons (AnswerData[] answers)
	{
		for (int i = 0; i < answers.Length; i++) 
		{
			if(i < buttons.Length)
			{
				buttons[i].SetButtonData(answers[i]);
			}
		}
	}

	 public void AnswerClicked(AnswerData answer)
	{
		is_correct = answer.is_correct;
		ShowCorrectAnswer(answer);
	}
	
	void ShowCorrectAnswer(AnswerData answer)
	{
		for (int i = 0; i < question_data.answers.Length; i++) 
		{
			if(i < buttons.Length)
			{
				buttons[i].DisableButton();
				
				if(question_data.answers[i].is_correct == true)
				{
					buttons[i].ButtonInCorrectMode();
				}
				else if(answer == question_data.answers[i])
				{
					buttons[i].ButtonInWrongMode();
				}
			}
		}
	}

	IEnumerator ILoadQuestions()
	{
		//Set our base string for file name, localized so we can have alternate languages for each question.
		string fileName = "lesson" + lesson.ToString() + "_en.txt" ;
		
		//Clear our current data_as_json. This is what we will store our data in when we convert the text file to text.
		dataAsJson = string.Empty;
		
		
		//Create a file path variable
		string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
		//If the directory has special characters (a url)
		if (filePath.Contains("://"))
		{
			//Create a WWW item and download the text data.
			//The text data will then be stored within the "www" item
			WWW www = new WWW(filePath);
			
			//Wait for the www item to complete its request
			yield return www;
			
			//Set our data_as_json to the text of the file in the www item
			dataAsJson = www.text;
			www.Dispose();
		}
			
		else 
		{
			dataAsJson = Resources.Load<TextAsset>("Texts/" + fileName.Replace(".txt", string.Empty)).text;
		}
		
		//Create a new list to hold the loaded questions
		localized_question_data = new List < QuestionData >( );

		//Use Json Utility using the data_as_json so we can read it as a usable object.
		QuestionDataContainer loadedData = JsonUtility.FromJson<QuestionDataContainer>(dataAsJson);
		
		//Cycle through the items loaded from the text
		for (int loop_count = 0; loop_count < loadedData.questions_container.Length; loop_count++)
		{
			localized_question_data.Add(loadedData.questions_container[loop_count]);
		}
		Debug.Log("Questions loaded, array contains: " + localized_question_data.Count + " entries");
		curQuestion = 0;
		ShowQuestion();
	}
	
	void LoadLesson()
	{
		StartCoroutine("ILoadQuestions");
	}

	void ShowQuestion()
	{

		correct_answer.text = "lesson:" + lesson + " , question " + curQuestion + "/" + localized_question_data.Count;
		ResetEverything();
		OpenWindow(localized_question_data[curQuestion]);
		AnswerClicked(localized_question_data[curQuestion].answers[0]);
		curQuestion++;
		curQuestion = Mathf.Min(curQuestion,localized_question_data.Count -1);
	}
	void ResetEverything()
	{
		for (int i = 0; i < buttons.Length; i++) 		//Clear out the buttons before the random buttons are chosen
			{
				buttons[i].HideButton();
			}
		questionImage.gameObject.SetActive(false);
		question.gameObject.SetActive(false);

	}

}
