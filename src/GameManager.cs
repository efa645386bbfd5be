using UnityEngine;

/// <summary>
/// Keeps the chosen language and loads that language's question pool when UIManager raises it.
/// </summary>
public class GameManager : MonoBehaviour
{
    #region Object
    public string sl; //Selected Language: "english" or "hindi"
    public QuestionList1 currentQuestionList; //Selected Language Que Pool
    #endregion

    void OnEnable()
    {
        UIManager.onEnglish += GM_English;
        UIManager.onHindi += GM_Hindi;
    }

    void OnDisable()
    {
        UIManager.onEnglish -= GM_English;
        UIManager.onHindi -= GM_Hindi;
    }

    void GM_English()
    {
        SetLanguage("english");
    }

    void GM_Hindi()
    {
        SetLanguage("hindi");
    }

    void SetLanguage(string language)
    {
        sl = language;
        currentQuestionList = JsonUtility.FromJson<QuestionList1>(Resources.Load<TextAsset>(language).text);
    }
}
