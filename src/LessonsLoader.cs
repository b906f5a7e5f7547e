/*
 * Keeps two lists of lesson ids, plain completions and big wins, loaded once in Awake from
 * saved_lessons.txt in the persistent data folder. SaveLessonState updates the lists and rewrites
 * the whole file as JSON. A lesson lives in at most one list, and a big win takes priority over a
 * completion. AllLessonsCompletedBigWins reports whether the most recent save made the big-win
 * list reach the lesson count.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LessonsLoader : MonoBehaviour {
		[HideInInspector]
		public List<int> completed_lessons;
		[HideInInspector]
		public List<int> bigWin_lessons;
	
		
		
		bool lessonsLoaded;
		bool hugeWin = false;
		/// <summary>
		/// Total lesson count; reaching this many big wins sets hugeWin.
		/// </summary>
		int lessons_number = 14;
		
		void Awake ()
		{
			completed_lessons = new List<int>();
			bigWin_lessons = new List<int>();
			LoadLessons ();
			lessonsLoaded = true;
		}

		public bool GetIsReady ()
		{
				return lessonsLoaded;
		}
	
		void LoadLessons ()
		{
			SavedLessons loadedData;
			string dataAsJson = string.Empty;
			//Begin by setting the applications persistent directory.
			string persistentFilePath = Path.Combine (Application.persistentDataPath, "saved_lessons.txt");
			//If the file exists within persistent then we want to load the save file.
			if (File.Exists (persistentFilePath)) 
				{
				dataAsJson = File.ReadAllText (persistentFilePath);

				//Use Json Utility using the data_as_json so we can read it as a usable object.
			loadedData = JsonUtility.FromJson<SavedLessons> (dataAsJson);
			
			// Either array can be absent in the JSON, so each is copied only when present.
			if (loadedData.big_win_lessons != null) 
						{
								for (int i = 0; i < loadedData.big_win_lessons.Length; i++) {
							bigWin_lessons.Add (loadedData.big_win_lessons [i]);
						}
				}

			if (loadedData.completed_lessons != null) 
						{
								for (int i = 0; i < loadedData.completed_lessons.Length; i++) {
							completed_lessons.Add (loadedData.completed_lessons [i]);
						}
				}
				} 
		else 
			{
			Debug.LogWarning("Cannot find file!");
			}
		}

	public void SaveLessonState(int lesson_id, bool big_win)
		{
		// Reset on every call, including the early returns that skip writing, so hugeWin only
		// reflects the current call.
		hugeWin = false;
		SavedLessons save_data = new SavedLessons();
		if(big_win == true)
			{
			// A repeat big win changes nothing and writes no file.
			if (bigWin_lessons.Contains (lesson_id)) {	return; }
			else {
						// Upgrading removes the plain completion, e.g. completed [3] then a big
						// win on 3 gives completed [] and big wins [3].
						if (completed_lessons.Contains (lesson_id)) { completed_lessons.Remove (lesson_id); }
						bigWin_lessons.Add (lesson_id);
						if(bigWin_lessons.Count == lessons_number)
							{
								// Only true when this call makes the count exactly equal
								// lessons_number.
								hugeWin = true;
							}
					}
			}
		else
			{
			// A plain completion never downgrades an existing big win.
			if (bigWin_lessons.Contains (lesson_id)) { return; }
			else { 
					if (completed_lessons.Contains (lesson_id)) {return; }
					completed_lessons.Add (lesson_id);
				}
			}
	
		// Both lists are written every time, so the file always mirrors the in-memory state.
		save_data.big_win_lessons = bigWin_lessons.ToArray ();
		save_data.completed_lessons = completed_lessons.ToArray ();
	
		string save_json = JsonUtility.ToJson (save_data);
		string writePath = Path.Combine (Application.persistentDataPath, "saved_lessons.txt");
		File.WriteAllText(writePath, save_json);
		}

		public bool AllLessonsCompletedBigWins ()
		{
				return hugeWin;
		}

	}
