/*
 * Switches the top-level screens: main menu, language selection and gameplay. Choosing a language
 * raises onEnglish or onHindi before the gameplay panel is shown. QuestionPanel.onMainMenuClick
 * brings the player back to the menu and its music. The sound button goes through
 * SoundManager.SoundToggle, and the result is mirrored in every sound icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public delegate void ButtonClickAction();

    #region Events

    /// <summary>
    /// Raised before the gameplay panel opens, so listeners run before it is shown.
    /// </summary>
    public static ButtonClickAction onHindi;
    public static ButtonClickAction onEnglish;
    #endregion
    #region Objetc
    public GameObject panel_MainMenu;
    public GameObject panel_LanguageSelect;
    public GameObject panel_GamePlay;

    [Header("---Sound---")]
    public SoundManager sm;
    public Image[] soundButton;
    public Sprite soundOff;
    public Sprite soundOn;
    #endregion

    #region Unity Main Function
    /// <summary>
    /// Subscribes on enable and unsubscribes on disable, so only an enabled UIManager responds to
    /// Home clicks.
    /// </summary>
    void OnEnable()
    {
        QuestionPanel.onMainMenuClick += GotoMainMenu;
    }

    void OnDisable()
    {
        QuestionPanel.onMainMenuClick -= GotoMainMenu;
    }

    /// <summary>
    /// Applies the saved sound state to the icons; relies on SoundManager.Instance having been set
    /// in its Awake.
    /// </summary>
    void Start()
    {
        SetAllOff();
        SetSoundButtonSprite(sm.IsSound());
        panel_MainMenu.SetActive(true);
        SoundManager.Instance.Play_MainBG();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region UI Event Function
    void SetAllOff() //Disable All Panel
    {
        panel_MainMenu.SetActive(false);
        panel_LanguageSelect.SetActive(false);
        panel_GamePlay.SetActive(false);
    }

    /// <summary>
    /// 
    ///                             Main Menu Button Click Events                             
    /// 
    /// </summary>
    public void ButtonClick_Play()
    {
        panel_MainMenu.SetActive(false);
        panel_LanguageSelect.SetActive(true);
        SoundManager.Instance.Play_ButtonSound();
    }
    

    /// <summary>
    /// 
    ///                             Language Select Button Click Events                             
    /// 
    /// </summary>
    public void ButtonClick_English()
    {
        if (onEnglish != null)
        {
            onEnglish.Invoke();
        }
        panel_LanguageSelect.SetActive(false);
        panel_GamePlay.SetActive(true);
        SoundManager.Instance.Play_ButtonSound();
        SoundManager.Instance.Play_GamePlayBG();
    }
    public void ButtonClick_Hindi()
    {
        if (onHindi != null)
        {
            onHindi.Invoke();
        }
        panel_MainMenu.SetActive(false);
        panel_LanguageSelect.SetActive(false);
        panel_GamePlay.SetActive(true);
        SoundManager.Instance.Play_ButtonSound();
        SoundManager.Instance.Play_GamePlayBG();
    }

    public void ButtonClick_SoundToggle()
    {
        // SoundToggle returns the new state and the icons follow it; the click sound plays after
        // toggling, so it is muted if sound was just turned off.
        SetSoundButtonSprite(sm.SoundToggle());
        SoundManager.Instance.Play_ButtonSound();

    }
    
    public void ButtonClick_BackFromSelectLanguage()
    {
        panel_LanguageSelect.SetActive(false);
        panel_MainMenu.SetActive(true);
        SoundManager.Instance.Play_ButtonSound();
    }

    public void PrivacyPolicy()
    {
        // Set this link to your privacy policy
        Application.OpenURL("https://privacy-policy.example/pub");
    }
    
    /// <summary>
    /// Builds a store page address from the app identifier with the market: scheme.
    /// </summary>
    public void Rate()
    {
        // Set your android/ ios paltform application url or your compaly url here
        Application.OpenURL("market://details?id="+Application.identifier);
    }



    #endregion

    #region Sprite Change
    void SetSoundButtonSprite(bool value) //Set Sprite Sound On / Off
    {
        if (value)
        {
            for (int i = 0; i < soundButton.Length; i++)
            {
                soundButton[i].sprite = soundOn;
            }
        }
        else
        {
            for (int i = 0; i < soundButton.Length; i++)
            {
                soundButton[i].sprite = soundOff;
            }
        }
    }
    #endregion

    /// <summary>
    /// Reached through QuestionPanel.onMainMenuClick after a Home click.
    /// </summary>
    void GotoMainMenu()
    {
        SetAllOff();
        panel_MainMenu.SetActive(true);
        SoundManager.Instance.Play_MainBG();
    }
}
