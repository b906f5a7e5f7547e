/*
 * Lessons menu: on Start, every child of the container refreshes its completed and big-win marks.
 */
using UnityEngine;
using System.Collections.Generic;

public class LessonsScreen : UIScreen {

    [Tooltip("The transform that contains all the lesson buttons")]
    public Transform lesson_buttons_container;

    public Dictionary<int, string> lessonNames;

    private void Start() {
        this.InitializeLessonBtns();
    }

    private void InitializeLessonBtns() {
        // Each direct child is expected to carry a LessonsButton component.
        foreach (Transform lbtn in lesson_buttons_container) {
            lbtn.GetComponent<LessonsButton>().InitLessonButton();
        }
    }
}
