using UnityEngine;

/* Handle input from peripherals to interact with the UI.
 * This is the sole object permitted to directly communicate
 * with the UI to set flags to advance UI states or to retrieve
 * data from the UI.
 */
public class InputManager : MonoBehaviour 
{
	public PauseMenu pauseMenu;
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			pauseMenu.OpenPauseMenu();
		}
	}
	
}
