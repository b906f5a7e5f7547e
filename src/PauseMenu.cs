/// <summary>
/// Opens and closes the in-game pause menu, pausing the game and blurring the view while it is
/// shown, and keeps the music and sound-effect icons in step with the audio manager's mute state.
/// The restart, exit and main-menu buttons hide the menu without unpausing and hand over to a
/// WarningMessage. is_on stays true meanwhile, so cancelling the warning reopens the menu through
/// OpenPauseMenu.
/// </summary>
public class PauseMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.Sprite music_on;
    public UnityEngine.Sprite music_off;
    public UnityEngine.Sprite sfx_on;
    public UnityEngine.Sprite sfx_off;
    public UnityEngine.UI.Image music_image;
    public UnityEngine.UI.Image sfx_image;
    [UnityEngine.HideInInspector]
    public bool is_on;
    [UnityEngine.Tooltip("The warning message for actions like exit game,restart etc")]
    public WarningMessage wanring_message;
    [UnityEngine.Tooltip("The blur fx that we have when the pause menu opens")]
    public DepthOfFieldFX depthFx;

    public void ClosePauseMenu()
    {
        this.is_on = false;
        this.depthFx.EnableDepth(false);
        Game.Manager.UnpauseGame();
        base.gameObject.SetActive(false);
    }

    private void HidePauseMenu()
    {
        base.gameObject.SetActive(false);
    }

    public void OpenPauseMenu()
    {
        // The icons are refreshed on every open because the mute state is read from the audio
        // manager rather than held here.
        this.SetSFXSprite();
        this.SetMusicSprite();
        this.is_on = true;
        this.depthFx.EnableDepth(true);
        Game.Manager.PauseGame();
        base.gameObject.SetActive(true);
    }

    public void RestartGame()
    {
        // HidePauseMenu only deactivates the object, leaving is_on, the pause and the blur as they
        // are while the warning is up.
        this.HidePauseMenu();
        this.WarningRestartMessage();
    }

    public void ExitGame()
    {
        this.HidePauseMenu();
        this.WarningExitMessage();
    }

    public void GoToMainMenu()
    {
        this.HidePauseMenu();
        this.WarningMainMenuMessage();
    }

    public void MuteMusic()
    {
        // The icon is re-read after the call, so it shows whatever state the audio manager ends
        // in.
        Game.Manager.audioManager.MuteMusic();
        this.SetMusicSprite();
    }

    private void SetMusicSprite()
    {
        music_image.sprite = Game.Manager.audioManager.IsMusicMuted() ? music_off : music_on;
    }
    public void MuteSFX()
    {
        Game.Manager.audioManager.MuteSFX();
        this.SetSFXSprite();
    }

    private void SetSFXSprite()
    {
        sfx_image.sprite = Game.Manager.audioManager.AreSFXMuted() ? sfx_off : sfx_on;
    }

    public void WarningExitMessage()
    {
        // With the menu closed (is_on false) no cancel action is passed, so cancelling only
        // dismisses the warning; the same holds for the two methods below.
        UnityEngine.Events.UnityAction cancelAction = null;
        if (this.is_on)
        {
            cancelAction = this.OpenPauseMenu;
        }
        this.wanring_message.ShowWarning(Game.Manager.text_data_controller.GetLocalizedValue("warning_exit_popUp"), Game.Manager.ExitGame, cancelAction);
    }

    public void WarningMainMenuMessage()
    {
        UnityEngine.Events.UnityAction cancelAction = null;
        if (this.is_on)
        {
            cancelAction = this.OpenPauseMenu;
        }
        this.wanring_message.ShowWarning(Game.Manager.text_data_controller.GetLocalizedValue("warning_mainMenu_popUp"), Game.Manager.GoToMenuScene, cancelAction);
    }

    public void WarningRestartMessage()
    {
        UnityEngine.Events.UnityAction cancelAction = null;
        if (this.is_on)
        {
            cancelAction = this.OpenPauseMenu;
        }
        this.wanring_message.ShowWarning(Game.Manager.text_data_controller.GetLocalizedValue("warning_restart_popUp"), Game.Manager.RestartGame, cancelAction);
    }
}
