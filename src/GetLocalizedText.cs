/*
 * On Start, replaces the attached TextMeshPro text with the localized value for key, or the
 * controller's missing-text string if absent.
 */
using UnityEngine;

// Get's localized text from the text_data_controller
[RequireComponent(typeof(TMPro.TextMeshProUGUI))]
public class GetLocalizedText : MonoBehaviour 
{
	[Tooltip("The key that we will use to get the localized text data from our dictionary")]
	public string key;

	void Start()
	{
		GetComponent<TMPro.TextMeshProUGUI>().text = Game.Manager.text_data_controller.GetLocalizedValue(key);
	}
	
}
