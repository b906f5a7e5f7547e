// Summary:
// This class is responsible for loading the game's text data
//
// Methods that others use:
//	- GetLocalizedValue(): given the key return the value in the "localized_game_text" dictionary if the key exists.
//
// Method requirements:
//	- When the game starts load the game text from the file
//	** Currently, this is being called in the Start() method. You will have to adjust this if you want to call it from somewhere else **
//
// The basic aim here is to create a file format and system for scripts to pull localized text from so we can easily get and swap text at execution.
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class TextDataController : MonoBehaviour
{
	//Here is where we store our localized text once it is loaded
	Dictionary< string, string> localized_game_text;
	List < QuestionData > localized_question_data;

	bool data_loaded;
	//Store the loaded data as a string
	string dataAsJson;

	//When we dont find the localized value we will output this as the value "Localized text not found"
	string missingTextString = "Localized text not found";


	public TextDataController()
	{
	}
	
	public void Start()
	{
			StartCoroutine("ILoadGameText");
	}
	
	public void LoadQuestions()
	{
		StartCoroutine("ILoadQuestions");
	}
	


	//Load in game Questions
	IEnumerator ILoadQuestions()
	{
		//State that we are currently loading the questions
		data_loaded = false;
		
		//Set our base string for file name, localized so we can have alternate languages for each question.
		string fileName = "lesson" + Game.Manager.GetSelectedLesson().ToString() + Game.Manager.language.ToString() + ".txt" ;
		
		//Clear our current data_as_json. This is what we will store our data in when we convert the text file to text.
		dataAsJson = string.Empty;
		
		
		//Create a file path variable
		string filePath = fileName;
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
		
		data_loaded = true;
		EventManager.TriggerEvent("Questions_Loaded");
	}
	
	//Load in game text
	IEnumerator ILoadGameText()
	{
		//current data needed

		string fileName = "game_text" + Game.Manager.language.ToString() + ".txt";
 		dataAsJson = string.Empty;
		
		//Create a file path variable
		string filePath = fileName;
		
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
			//If the directory did not have special characters we load it from the resources.

			dataAsJson = Resources.Load<TextAsset>("Texts/" + "game_text" + Game.Manager.language.ToString()).text;

		}
		
		//Create a new dictionary containing something for the key in the format of string and something for the value
		localized_game_text = new Dictionary< string, string>();

		//Use Json Utility using the data_as_json so we can read it as a usable object.
		GameTextData loadedData = JsonUtility.FromJson<GameTextData>(dataAsJson);
		
		//Cycle through the items loaded from the text
		for (int i = 0; i < loadedData.data.Length; i++)
		{
			localized_game_text.Add(loadedData.data[i].key, loadedData.data[i].value);
		}
		
		//Done and ready
		data_loaded = true;
	}
	
	//Call this and give it the key to the text you want and if it can find it in the dictionary it will return the value
	public string GetLocalizedValue(string key)
	{
		//Set up the return string with a default value.
		string result = missingTextString;
		
		//If the string contains the key we are trying to search for we are getting the value from the dictionary by that key
		if(localized_game_text.ContainsKey(key))
		{
			result = localized_game_text[key];
		}
		
		//return the value we sent back
		return result;
	}
	
	public List <QuestionData> GetLocalizedQuestions()
	{
		return localized_question_data;
	}

	//Ask if we are ready to go and return it as a bool
	//This is used as a transition state allowing the game to pause while text is loaded in. 
	public bool GetIsReady()
	{
		return data_loaded;
	}
}
