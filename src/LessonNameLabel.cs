/*
 * At start, sets the child "Text" label to the localized lesson name, looked up by "lessonName_"
 * followed by the selected lesson's string form.
 */
using UnityEngine;
using TMPro;

public class LessonNameLabel : MonoBehaviour {

    protected TextMeshProUGUI my_text;

	// Use this for initialization
	void Start () {
        Transform my_text_t = transform.FindChild("Text");

        my_text = my_text_t.GetComponent<TextMeshProUGUI>();

        my_text.text = Game.Manager.text_data_controller.GetLocalizedValue("lessonName_"+Game.Manager.GetSelectedLesson().ToString());
    }
	
	
}
