/*
 * Keeps one audio manager alive across scenes and routes every play request through the player's
 * sound, music and vibration switches. Awake reads the three switches from PlayerPrefs, where a
 * missing key counts as on. The five theme sources are switched by muting all of them but the one
 * picked by Common.stateMusicBG, which is then started. The toggle methods flip a switch and write
 * it back as 1 or 0. Other code reaches the manager through the lazily found static instance.
 */
using UnityEngine;
using System.Collections;

public class Audio : MonoBehaviour
{
    static Audio _instance;

    public bool isVolumeSound;
    public bool isVolumeMusic;
    public bool isVibrate;

    public AudioSource themeMenu;
    public AudioSource themeGame;
    public AudioSource themeGameWithoutPrelude;
    public AudioSource themeGameover;
    public AudioSource themeStartContinue;

    public AudioSource click;
    public AudioSource score;
    public AudioSource scoreSpecial;
    public AudioSource heartItem;
    public AudioSource crash;
    public AudioSource crash2;
    public AudioSource crash3;
    public AudioSource crash4;
    public AudioSource crash5;
    public AudioSource move;
    public AudioSource roboStart;
    public AudioSource wallSound;
    public AudioSource rewind;
    public AudioSource move_left, move_right;

    public AudioSource menu_start;
    public AudioSource menu_smallButton;
    public AudioSource menu_onoffButton;
    public AudioSource menu_backButton;

    public AudioSource ingame_startButton;
    public AudioSource ingame_continueButton;
    public AudioSource ingame_giveupButton;
    public AudioSource ingame_retryButton;
    public AudioSource ingame_watchads;

    public AudioSource gameover_FullHeart;
    public AudioSource gameover_NewHighscore;

    public AudioSource inGame_NewLevel;
    public AudioSource inGame_NewLevel_Sound;
    public AudioSource inGame_GetReady;

    /// <summary>
    /// The first read searches the scene for an Audio component and caches it; while none exists it
    /// returns null and searches again on the next read.
    /// </summary>
    public static Audio instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<Audio>();
            return _instance;
        }
    }

    bool firstLoadSound, firstLoadMusic, firstLoadVibrate;

    void Awake()
    {
        // Only a stored 1 reads as on; a stored 0 or any other number reads as off.
        isVolumeSound = PlayerPrefs.GetInt("isVolumeSound", 1) == 1 ? true : false;
        isVolumeMusic = PlayerPrefs.GetInt("isVolumeMusic", 1) == 1 ? true : false;
        isVibrate = PlayerPrefs.GetInt("isVibrate", 1) == 1 ? true : false;

        // Keeps this object and all its AudioSources when a new scene loads, so the cached
        // instance stays valid.
        DontDestroyOnLoad(gameObject);
    }

    public void StopSound(AudioSource source)
    {
        source.Stop();
    }

    public void PlaySound(AudioSource source)
    {
        if (isVolumeSound)
            source.Play();
    }

    /// <summary>
    /// The inverse gate of PlaySound: the source plays only while sound is switched off.
    /// </summary>
    public void PlaySoundOpposite(AudioSource source)
    {
        if (!isVolumeSound)
            source.Play();
    }

    public void PlaySoundAnyway(AudioSource source)
    {
        source.Play();
    }

    /// <summary>
    /// Playing a source that is already playing would restart it, so this skips the call until the
    /// clip ends.
    /// </summary>
    public void PlaySoundOnlyNotPlay(AudioSource source)
    {
        if (isVolumeSound && !source.isPlaying)
            source.Play();
    }

    public void PlaySoundDelay(AudioSource source, float delay)
    {
        // The wait runs as a coroutine on this object. PlaySound checks the sound switch only
        // after the delay, so turning sound off during the wait still prevents the sound.
        StartCoroutine(playSound(source, delay));
    }

    IEnumerator playSound(AudioSource source, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySound(source);
    }

    public void PlayTheme(float delay = 0)
    {
        // With music off nothing changes here, so themes that are already playing keep their
        // current mute state.
        if (isVolumeMusic)
        {
            // Each case mutes the other four themes before calling PlayDelayed, so only one theme
            // can be heard even if the others are still running.
            switch (Common.stateMusicBG)
            {
                case Common.StateMusic.GameNotPrelude:
                    {
                        themeMenu.mute = true;
                        themeGame.mute = true;
                        themeGameover.mute = true;
                        themeGameWithoutPrelude.mute = false;
                        themeStartContinue.mute = true;

                        themeGameWithoutPrelude.PlayDelayed(delay);
                    }
                    break;
                case Common.StateMusic.Game:
                    {
                        themeGameWithoutPrelude.mute = true;
                        themeMenu.mute = true;
                        themeGame.mute = false;
                        themeGameover.mute = true;
                        themeStartContinue.mute = true;

                        themeGame.PlayDelayed(delay);
                    }
                    break;
                case Common.StateMusic.Gameover:
                    {
                        themeGameWithoutPrelude.mute = true;
                        themeMenu.mute = true;
                        themeGame.mute = true;
                        themeGameover.mute = false;
                        themeStartContinue.mute = true;

                        themeGameover.PlayDelayed(delay);
                    }
                    break;
                case Common.StateMusic.Menu:
                    {
                        themeGameWithoutPrelude.mute = true;
                        themeMenu.mute = false;
                        themeGame.mute = true;
                        themeGameover.mute = true;
                        themeStartContinue.mute = true;

                        themeMenu.PlayDelayed(delay);
                    }
                    break;
                case Common.StateMusic.Continue:
                    {
                        themeGameWithoutPrelude.mute = true;
                        themeMenu.mute = true;
                        themeGame.mute = true;
                        themeGameover.mute = true;
                        themeStartContinue.mute = false;

                        themeStartContinue.PlayDelayed(delay);
                    }
                    break;
                // None does not stop the sources; StopThemeMusic only mutes all five.
                case Common.StateMusic.None:
                    {
                        StopThemeMusic();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Muting leaves every theme source running; a later PlayTheme call restarts the chosen one
    /// with PlayDelayed and unmutes it.
    /// </summary>
    public void StopThemeMusic()
    {
        themeMenu.mute = true;
        themeGame.mute = true;
        themeGameover.mute = true;
        themeGameWithoutPrelude.mute = true;
        themeStartContinue.mute = true;
    }

    public void Vibrate()
    {
        if (isVibrate)
        {
            Handheld.Vibrate();
        }
    }

    #region public functions

    public void ToggleSound()
    {
        isVolumeSound = !isVolumeSound;
        PlayerPrefs.SetInt("isVolumeSound", isVolumeSound ? 1 : 0);
    }

    public void ToggleMusic()
    {
        isVolumeMusic = !isVolumeMusic;
        // Only the menu theme follows the switch. It is muted or unmuted to match the new value
        // and started if it is idle, whatever the current music state is.
        themeMenu.mute = !isVolumeMusic;
        if(!themeMenu.isPlaying)
            themeMenu.Play();
        PlayerPrefs.SetInt("isVolumeMusic", isVolumeMusic ? 1 : 0);
    }

    public void ToggleVibrate()
    {
        isVibrate = !isVibrate;
        // Vibrates once when the switch is turned on, so the player gets immediate feedback.
        if (isVibrate)
        {
            Handheld.Vibrate();
        }
        PlayerPrefs.SetInt("isVibrate", isVibrate ? 1 : 0);
    }

    public void RestartStartThemeMusic()
    {
        if (isVolumeMusic)
        {
            // Stop followed by Play restarts the game theme from the beginning; its mute state is
            // not changed.
            themeGame.Stop();
            themeGame.Play();
        }
    }

    #endregion
}
