/*
 * Keeps one persistent set of audio sources for the game's sounds and music. All tool sounds share
 * audioSourceForSounds, so starting one replaces another's clip. Button clicks, the timer and the
 * face pain cue each have their own source. Win, lose and coin cues reuse the music source, which
 * stops the current background track. The sound and music toggles mute their sources and save the
 * new state to PlayerPrefs as 1 or 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{

    #region Public Variables
    public static SoundController instance;
    [Header("AudioSourceForSound")]
    public AudioSource audioSourceForSounds;


    [Header("backGround sound")]
    public AudioSource backgroundaudio;
    public AudioSource facePainAudio;
    public List<AudioClip> backgroundAudioClip;
    public AudioClip winAudioClip;
    public AudioClip LooseAudioClip;

    public List<AudioClip> SoundClip;
    public AudioSource buttonClick;
    public AudioSource timerSound;

    public AudioClip coinAddClip;
    public AudioClip coinRemoveClp;

    public bool isSoundOn = true;
    public bool isMusicOn = true;
    #endregion

    #region Callbacks
    void Awake()
    {

        // A copy that arrives with a new scene destroys itself, leaving the first instance and its
        // audio sources in place.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region Public Methods

    public void ButtonClickAudio()
    {
        buttonClick.Play();

    }
    public void TimerSound(bool value)
    {
        // A true call while the timer is already playing falls to the else branch and stops it, so
        // repeated true calls alternate between stopping and starting.
        if (value && !timerSound.isPlaying)
        {

            timerSound.Play();

        }
        else
        {
            timerSound.Stop();
        }
    }
    public void StopAudioSourceForSound(bool value)
    {
        if (!value)
        {
            audioSourceForSounds.Stop();
        }
    }
    public void RazorSound()
    {
        audioSourceForSounds.loop = false;
        // These methods index SoundClip from 1 to 8, so the list needs at least nine entries.
        audioSourceForSounds.clip = SoundClip[1];
        audioSourceForSounds.Play();
    }
    public void FaceCutPain()
    {
        facePainAudio.Play();
    }
    public void TrimmerSound(bool value)
    {

        // A true call starts the loop only when the shared source is idle, so a clip another tool
        // is already playing keeps playing. A false call stops whatever the source holds.
        if (value && !audioSourceForSounds.isPlaying)
        {
            audioSourceForSounds.loop = true;
            audioSourceForSounds.clip = SoundClip[2];
            audioSourceForSounds.Play();
        }
        else if (!value)
        {
            audioSourceForSounds.Stop();

        }
    }
    public void ScissorSound(bool value)
    {
        // Here a true call while the source is busy reaches the else branch and stops it.
        if (value && !audioSourceForSounds.isPlaying)
        {
            audioSourceForSounds.loop = true;
            audioSourceForSounds.clip = SoundClip[3];
            audioSourceForSounds.Play();
        }
        else
        {
            audioSourceForSounds.Stop();

        }
    }
    public void TowelSound()
    {
        audioSourceForSounds.loop = false;
        audioSourceForSounds.clip = SoundClip[4];
        audioSourceForSounds.Play();
    }
    public void PerfumeSound(bool value)
    {
        if (value && !audioSourceForSounds.isPlaying)
        {
            audioSourceForSounds.loop = true;
            audioSourceForSounds.clip = SoundClip[5];
            audioSourceForSounds.Play();
        }
        else if (!value)
        {
            audioSourceForSounds.Stop();
        }
    }
    public void CombSound()
    {
        audioSourceForSounds.loop = false;
        audioSourceForSounds.clip = SoundClip[6];
        audioSourceForSounds.Play();
    }
    public void AfterShavingSound(bool value)
    {
        if (value && !audioSourceForSounds.isPlaying)
        {
            audioSourceForSounds.loop = true;
            audioSourceForSounds.clip = SoundClip[7];
            audioSourceForSounds.Play();
        }
        else if (!value)
        {
            audioSourceForSounds.Stop();
        }
    }
    public void ShowerSound(bool value)
    {
        if (value && !audioSourceForSounds.isPlaying)
        {
            audioSourceForSounds.loop = true;
            audioSourceForSounds.clip = SoundClip[8];
            audioSourceForSounds.Play();
        }
        else if (!value)
        {
            audioSourceForSounds.Stop();
        }
    }

    public void WinPlaySoud()
    {
        // This uses the music source, so the background track stops. Music loops again only after
        // BackgroundMusicPlay or MusicButtonClicked.
        backgroundaudio.clip = winAudioClip;
        backgroundaudio.loop = false;
        backgroundaudio.Play();
    }
    public void looseplaysound()
    {
        backgroundaudio.clip = LooseAudioClip;
        backgroundaudio.loop = false;
        backgroundaudio.Play();
    }
    public void CoinAddSound()
    {
        backgroundaudio.clip = coinAddClip;
        backgroundaudio.loop = false;
        backgroundaudio.Play();
    }
    public void CoinRemoveSound()
    {
        backgroundaudio.clip = coinRemoveClp;
        backgroundaudio.loop = false;
        backgroundaudio.Play();
    }
    public void BackgroundMusicPlay()
    {
        // Random.Range with ints excludes the upper bound, so with three clips the index is 0, 1
        // or 2.
        int clipCounter = Random.Range(0, backgroundAudioClip.Count);
        backgroundaudio.clip = backgroundAudioClip[clipCounter];
        backgroundaudio.Play();
        backgroundaudio.loop = true;
    }

    public void SoundButtonClicked()
    {
        isSoundOn = !isSoundOn;

        // The music source is left alone, and only the four effect sources follow the sound
        // toggle.
        audioSourceForSounds.mute = !isSoundOn;

        buttonClick.mute = !isSoundOn;

        timerSound.mute = !isSoundOn;
        facePainAudio.mute = !isSoundOn;
        PlayerPrefs.SetInt(Utility.Sound, System.Convert.ToInt32(isSoundOn));
    }

    public void MusicButtonClicked()
    {
        isMusicOn = !isMusicOn;

        backgroundaudio.mute = !isMusicOn;
        PlayerPrefs.SetInt(Utility.Music, System.Convert.ToInt32(isMusicOn));
        // Play restarts the currently assigned clip even when the toggle has just muted it, and
        // looping is switched on. A win or coin clip left on the source therefore repeats from
        // here on.
        backgroundaudio.Play();
        backgroundaudio.loop = true;
    }
    #endregion

}
