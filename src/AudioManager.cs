/*
 * Plays music, effects and ambience through three sources, with two mute flags saved in
 * PlayerPrefs. Awake reads the saved flags and sets volumes, and Start registers the instance on
 * Game.Manager. Ambience follows the effects flag, not the music flag. StopMusic fades music and
 * ambience out and leaves them paused. StartMusic resumes both and restores their volumes from the
 * flags.
 */
using UnityEngine;
using DG.Tweening;

public class AudioManager : MonoBehaviour
{
    private bool muted_music, muted_sfx;
    /// <summary>
    /// Saved as 1 for muted and 0 otherwise. A missing key reads as 0, so a first launch starts
    /// unmuted.
    /// </summary>
    private string musicPrefKey = "musicMuted", sfxPrefKey = "sfxMuted";

    public AudioSource music, sfx, ambience;
    public AudioClip bigWin, smallWin, lose, allBigWins, correctAnswer, wrongAnswer,
                        buttonPressed, lessonButtonPressed, babanaTile, mysteryTile, castleTile, spinnerSFX,
                        drawCardSFX, changeMovementSFX, pawnMovingSFX, hurryUpInstruction;

    private void Awake()
    {
        LoadAudioPreferences();
    }

    void Start()
    {
        Game.Manager.audioManager = this;
    }

    public bool MuteMusic()
    {
        // Toggles the flag and returns the new state, so the caller can update a button to match.
        muted_music = !muted_music;
        music.volume = muted_music ? 0 : 1;

        // Written at once so the choice is loaded again by LoadAudioPreferences on the next run.
        PlayerPrefs.SetInt(musicPrefKey, muted_music ? 1 : 0);

        return muted_music;
    }

    public bool MuteSFX()
    {
        muted_sfx = !muted_sfx;
        sfx.volume = muted_sfx ? 0 : 1;
        // Ambience is muted together with effects, not with music.
        ambience.volume = muted_sfx ? 0 : 1;

        PlayerPrefs.SetInt(sfxPrefKey, muted_sfx ? 1 : 0);

        return muted_sfx;
    }

    #region SFX Functions

    public void BigWinSFX()
    {
        sfx.PlayOneShot(bigWin);
    }

    public void SmallWinSFX()
    {
        sfx.PlayOneShot(smallWin);
    }

    public void AllBigWinsSFX()
    {
        sfx.PlayOneShot(allBigWins);
    }

    public void LoseSFX()
    {
        sfx.PlayOneShot(lose);
    }

    public void CorrectAnswerSFX()
    {
        sfx.PlayOneShot(correctAnswer);
    }

    public void WrongAnswerSFX()
    {
        sfx.PlayOneShot(wrongAnswer);
    }

    public void ButtonPressedSFX()
    {
        sfx.PlayOneShot(buttonPressed);
    }

    public void LessonButtonPressedSFX()
    {
        sfx.PlayOneShot(lessonButtonPressed);
    }

    public void MysteryTileSFX()
    {
        sfx.PlayOneShot(mysteryTile);
    }

    public void BananaTileSFX()
    {
        sfx.PlayOneShot(babanaTile);
    }

    public void CastleTileSFX()
    {
        sfx.PlayOneShot(castleTile);
    }

    public void SpinnerSFX()
    {
        sfx.PlayOneShot(spinnerSFX);
    }

    public void DrawCardSFX()
    {
        sfx.PlayOneShot(drawCardSFX);
    }

    public void ChangeMovementSFX()
    {
        sfx.PlayOneShot(changeMovementSFX);
    }

    public void PawnMovingSFX()
    {
        sfx.PlayOneShot(pawnMovingSFX);
    }

    public void HurryUpSFX()
    {
        sfx.PlayOneShot(hurryUpInstruction);
    }

    public void PlayEventSound(AudioClip eventSound)
    {
        sfx.PlayOneShot(eventSound);
    }

    #endregion

    public void StopMusic()
    {
        // The fade takes 0.8 seconds and leaves the volume at 0, which is why StartMusic sets the
        // volume again. Music is paused only when its fade completes.
        music.DOFade(0, 0.8f).OnComplete(PauseMusic);
        ambience.DOFade(0, 0.8f);
    }

    public void StopSFX()
    {
        sfx.Stop();
    }

    void PauseMusic()
    {
        // Play restarts the clip from the beginning, and Pause holds it there. So StartMusic
        // resumes from the start, not from where the fade stopped.
        music.Play();
        music.Pause();

        ambience.Play();
        ambience.Pause();
    }

    public void StartMusic()
    {
        music.UnPause();
        ambience.UnPause();

        // The volume has to be restored because the fade left it at 0. The mute flags decide
        // whether it returns to 1.
        music.volume = muted_music ? 0 : 1;
        ambience.volume = muted_sfx ? 0 : 1;
    }

    public bool IsMusicMuted()
    {
        return muted_music;
    }

    public bool AreSFXMuted()
    {
        return muted_sfx;
    }

    void LoadAudioPreferences()
    {
        // GetInt returns 0 for a key that was never saved, so any value other than 1 counts as
        // unmuted.
        muted_music = PlayerPrefs.GetInt(musicPrefKey) == 1;
        music.volume = muted_music ? 0 : 1;

        muted_sfx = PlayerPrefs.GetInt(sfxPrefKey) == 1;
        sfx.volume = muted_sfx ? 0 : 1;
        ambience.volume = muted_sfx ? 0 : 1;
    }
}
