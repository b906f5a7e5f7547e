/*
 * Serializable JSON form of the saved completed and big-win lesson ids.
 */
using System;

[Serializable]
public class SavedLessons
{
		public  int[] completed_lessons;
		public int[] big_win_lessons;	
}
