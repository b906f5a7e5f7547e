/*
 * Options menu driven by an Animator. ToggleOptions alternates the show and hide triggers and
 * refreshes the music and SFX icons on show. The mute methods toggle audio through the audio
 * manager and update their icon, and the exit action asks for confirmation through a warning
 * popup. Every action is ignored while the animator is in the "OnHoverIntroOptions" state.
 */
using UnityEngine;

public class Options : MonoBehaviour {

    public Sprite music_on;
    public Sprite music_off;

    public Sprite sfx_on;
    public Sprite sfx_off;

    public UnityEngine.UI.Image music_image;
    public UnityEngine.UI.Image sfx_image;

    private bool options_on;
    private Animator my_animator;

    public WarningMessage wanring_message;

	void Start () {
        my_animator = GetComponent<Animator>();
	}

    public void ToggleOptions() {

        // Input is dropped in that state, and options_on is left unchanged, so it keeps matching
        // the last trigger sent.
        if (my_animator.GetCurrentAnimatorStateInfo(0).IsName("OnHoverIntroOptions"))
            return;

        options_on = !options_on;
        if (options_on) {
            my_animator.SetTrigger("show");
            SetSFXSprite();
            SetMusicSprite();
        } else {
            my_animator.SetTrigger("hide");
        }
    }

    public void WarningExitMessage() {

        if (my_animator.GetCurrentAnimatorStateInfo(0).IsName("OnHoverIntroOptions"))
            return;

        UnityEngine.Events.UnityAction callback_onClose = null;
        // Confirming calls Game.Manager.ExitGame; no close callback is passed.
        wanring_message.ShowWarning(Game.Manager.text_data_controller.GetLocalizedValue("warning_exit_popUp"), Game.Manager.ExitGame, callback_onClose);
    }

    public void MuteMusic() {

        if (my_animator.GetCurrentAnimatorStateInfo(0).IsName("OnHoverIntroOptions"))
            return;

        Game.Manager.audioManager.MuteMusic();
        SetMusicSprite();
    }

    private void SetMusicSprite() {
        // The icon reads the current mute state back from the audio manager instead of tracking it
        // here.
        music_image.sprite = Game.Manager.audioManager.IsMusicMuted() ? music_off : music_on;
    }

    public void MuteSFX() {

        if (my_animator.GetCurrentAnimatorStateInfo(0).IsName("OnHoverIntroOptions"))
            return;

        Game.Manager.audioManager.MuteSFX();
        SetSFXSprite();
    }

    private void SetSFXSprite() {
        sfx_image.sprite = Game.Manager.audioManager.AreSFXMuted() ? sfx_off : sfx_on;
    }

}
