/*
 * Lesson picker button. InitLessonButton shows the completed mark and big-win badge, only the
 * completed mark, or neither, based on the lesson manager's lists. A click plays the lesson sound
 * and tells the game manager which lesson was chosen.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class LessonsButton : GenericButton {

    [Tooltip("The id(order) of the lesson that represents this button")]
    public int lesson_id;

    public GameObject completed;
    public GameObject bigWin;

    public void InitLessonButton() {
        List<int> lessons = Game.Manager.lessons_manager.bigWin_lessons;

        // Checked first because a big-win lesson is also shown as completed, whether or not it is
        // in completed_lessons.
        if (lessons.Contains(lesson_id)) {
            completed.SetActive(true);
            bigWin.SetActive(true);
        }else {
            lessons = Game.Manager.lessons_manager.completed_lessons;
            if (lessons.Contains(lesson_id)) {
                completed.SetActive(true);
                bigWin.SetActive(false);
            }else {
                completed.SetActive(false);
                bigWin.SetActive(false);
            }
        }
    }

    protected override void OnButtonClicked() {

        this.PlayOnClickSound();
        Game.Manager.LessonChosen(lesson_id);
    }

    protected override void PlayOnClickSound() {
        Game.Manager.audioManager.LessonButtonPressedSFX();
    }

}
