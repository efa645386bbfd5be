/*
 * Plays the game's sounds from a fixed array of AudioSources, each slot with one role. Keeps a
 * mute setting in PlayerPrefs under "sound": 1 is on, any other value off, and it defaults to on.
 * Awake publishes this component as the static Instance that other scripts call, and Start applies
 * the saved mute state to every source.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundManager : MonoBehaviour
{
    #region Object
    /// <summary>
    /// Slots by index: 0 button, 1 level complete, 2 popup, 3 background music, 4 correct, 5
    /// lifeline, 6 answer click, 7 wrong button, 8 clock, 9 wrong answer; needs at least ten
    /// entries.
    /// </summary>
    public AudioSource[] audioSource;
    public AudioClip bg_main;
    public AudioClip bg_gameplay;

    public static SoundManager Instance;

    #endregion
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        SoundMute(!IsSound());
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region Sound Main Function
    public bool IsSound()
    {
        if(GetSoundValue() == 1)
        {
            return true;
        }
        return false;
    }
    int GetSoundValue()
    {
        return PlayerPrefs.GetInt("sound", 1);
    }
    void SetSoundvalue(int value)
    {
        PlayerPrefs.SetInt("sound", value);
    }

    /// <summary>
    /// Flips mute on every source and saves the new value; returns true when sound is now on, which
    /// UIManager uses to pick the icon sprite.
    /// </summary>
    public bool SoundToggle()
    {
        if (IsSound())
        {
            for (int i = 0; i < audioSource.Length; i++)
            {
                audioSource[i].mute = true;
            }
            SetSoundvalue(0);
            return false;
        }
        else
        {
            for (int i = 0; i < audioSource.Length; i++)
            {
                audioSource[i].mute = false;
            }
            SetSoundvalue(1);
            return true;
        }
    }

    void SoundMute(bool value) 
    {
        for (int i = 0; i < audioSource.Length; i++)
        {
            audioSource[i].mute = value;
        }
    }
    #endregion

    public void Play_ButtonSound()
    {
        audioSource[0].Play();
    }
    public void Play_LevelComplete()
    {
        audioSource[1].Play();
    }
    public void Play_Popup()
    {
        audioSource[2].Play();
    }

    public void Play_CorrectAnswer()
    {
        audioSource[4].Play();
    }

    public void Stop_CorrectAnswer()
    {
        audioSource[4].Stop();
    }
    public void Play_ClickLifeline()
    {
        audioSource[5].Play();
    }
    public void Play_ClickAnswerButton()
    {
        audioSource[6].Play();
    }
    public void Play_ClickWrongButton()
    {
        audioSource[7].Play();
    }
    public void Play_TimeClock()
    {
        audioSource[8].Play();
    }
    public void Stop_TimeClock()
    {
        audioSource[8].Stop();
    }
    public void Play_WrongAnswer()
    {
        audioSource[9].Play();
        // The wrong-answer clip is cut after 0.5 s.
        Invoke("Stop_WrongAnswer", 0.5f);
    }
    public void Stop_WrongAnswer()
    {
        audioSource[9].Stop();
        
    }

    public void Play_MainBG()
    {
        // Slot 3 is shared by both music clips, so switching replaces whichever one is playing.
        audioSource[3].clip = bg_main;
        audioSource[3].Play();
    }
    public void Play_GamePlayBG()
    {
        audioSource[3].clip = bg_gameplay;
        audioSource[3].Play();
    }
}
