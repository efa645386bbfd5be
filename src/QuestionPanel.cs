/*
 * Runs one quiz round. On enable it draws noOfQueInGame distinct questions from the GameManager
 * list and shows them one at a time with a timer, a confirm step, a flashing reveal and lifelines.
 * An answer click pauses the TimePanel and opens the confirm panel. YES stops the timer and starts
 * the reveal coroutine, which ends in CorrectAnswer, GameComplete or GameOver, and Next loads the
 * following question. Every step shares curQueNo, which is advanced as soon as a question is
 * shown. Home resets the counter and lifelines and raises onMainMenuClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionPanel : MonoBehaviour
{
    #region Event
    public delegate void QuestionPanelEvent();
    /// <summary>
    /// Raised by ButtonClick_Home after ResetAll; UIManager subscribes to it to return to the main
    /// menu.
    /// </summary>
    public static QuestionPanelEvent onMainMenuClick;
    #endregion
    #region Object
    [Header("===Panel===")]
    public GameObject panel_Question;
    public GameObject panel_Confirm;
    public GameObject panel_CorrectResult;
    public GameObject panel_GameOver;
    public GameObject panel_FAF;
    public GameObject panel_Expert;
    /// <summary>
    /// Shown while an answer is being revealed and hidden again when the next question is set.
    /// </summary>
    public GameObject panel_Disble;
    [Header("===Text===")]
    public Text text_Que; //Main Que
    public Text text_amount;
    public Text text_amount_CorrectPanel;
    public Text text_gameoverWinAmount;
    public Text text_ConfirmQue;
    public Text text_FAFAnswer;
    public Text text_ExpertAnswer;
    public Text text_correctAnswer;
    public Text text_gameover;

    [Header("===Button===")]
    public Button button_FAF;
    public Button button_OV;
    public Button button_FF;
    public Button button_CQ;
    [Header("===Game Object===")]
    public GameObject objFAFAnswer;
    public GameObject objExpertAnswer;

    [Header("===Sprite===")]
    public Sprite normalSprite;
    public Sprite correctSprite;
    public Sprite wrongSprite;
    [Header("===Object===")]
    public AmounPanel ap;
    public GameManager gm;
    public TimePanel tp;
    public QuestionList1 currentQuestionList; //All Que List
    public List<AnswersButton> ansButton; //Answers Button
    public Questions currentQuestion;   //Current Que
    /// <summary>
    /// Prize per step, indexed by question index; needs at least noOfQueInGame entries, since
    /// NextQuestion and GameComplete index it up to noOfQueInGame - 1.
    /// </summary>
    public List<int> questionAmount;
    public OV ov;
    /// <summary>
    /// Number of questions drawn per round; a correct answer while curQueNo equals this value
    /// completes the game.
    /// </summary>
    public int noOfQueInGame = 16;
    public int timeDisplayQue = 4;

    /// <summary>
    /// Incremented in NextQuestion right after the question is shown, so while a question is on
    /// screen it equals that question's index plus one; reset only by OnEnable and ResetAll.
    /// </summary>
    public int curQueNo = 0; //Quetion Number
    public Answers currentAnswer; //Current Selected Answers
    public int currentSelectButtonIndex; //Current Selected Answers Button Index

    /// <summary>
    /// Flipped on each FAF use, so an interstitial is shown on every second use.
    /// </summary>
    private bool isSeenAnsSD = false;

    #endregion

    void Start()
    {
    }

    /// <summary>
    /// Subscribes before the first question starts the timer, so onTimeOver reaches
    /// EnableSeeAnswerBtn; OnDisable removes both handlers. Each enable draws a fresh question set
    /// and restarts at index 0.
    /// </summary>
    void OnEnable()
    {
        AnswersButton.onClick += QP_AnswerClick;
        TimePanel.onTimeOver += EnableSeeAnswerBtn;

        RandomPickQuestion();
        curQueNo = 0;
        SetAllOff();
        NextQuestion();
    }

    /// <summary>
    /// Draws distinct questions by retrying: a repeated index undoes the step with i--, so the loop
    /// ends only once noOfQueInGame distinct indices are found, and the GameManager list must hold
    /// at least that many. The list stores references to the same Questions objects.
    /// </summary>
    void RandomPickQuestion()
    {
        currentQuestionList = new QuestionList1();
        List<int> pickedIndices = new List<int>();
        currentQuestionList.ques = new List<Questions>();
        for (int i = 0; i < noOfQueInGame; i++)
        {
            int index = UnityEngine.Random.Range(0, gm.currentQuestionList.ques.Count);
            if (!pickedIndices.Contains(index))
            {
                currentQuestionList.ques.Add(gm.currentQuestionList.ques[index]);
                pickedIndices.Add(index);
            }
            else
            {
                i--;
            }
        }
    }

    void OnDisable()
    {
        AnswersButton.onClick -= QP_AnswerClick;
        TimePanel.onTimeOver -= EnableSeeAnswerBtn;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void NextQuestion()
    {
        // The amount is read with the index before incrementing: for the first question curQueNo
        // is 0, so both amount texts show questionAmount[0] and curQueNo becomes 1.
        currentQuestion = currentQuestionList.ques[curQueNo];
        SetQuestion(currentQuestion);
        text_amount.text = "₹" + questionAmount[curQueNo];
        text_amount_CorrectPanel.text = "₹" + questionAmount[curQueNo];
        // Every question gets 30 seconds, whatever TimePanel.questionTime held before.
        tp.StartTime(30);
        curQueNo = curQueNo + 1;
        // Clears the correct/wrong sprites left on the buttons by the previous reveal.
        for (int i = 0; i < ansButton.Count; i++)
        {
            ansButton[i].buttonImage.sprite = normalSprite;
        }
        panel_Question.SetActive(true);
        panel_Disble.SetActive(false);
        // FAF stays locked until TimePanel raises onTimeOver, which calls EnableSeeAnswerBtn.
        button_FAF.interactable = false;
    }

    #region SetData
    /// <summary>
    /// Fills buttons by position, so a question may not have more answers than ansButton has
    /// buttons; buttons past the answer count keep their earlier content.
    /// </summary>
    public void SetQuestion(Questions q)
    {
        currentQuestion = q;
        text_Que.text = currentQuestion.text;
        for (int i = 0; i < currentQuestion.ans.Count; i++)
        {
            ansButton[i].SetAnswer(currentQuestion.ans[i]);
        }
    }


    #endregion

    #region Answer Click Events
    /// <summary>
    /// Fired by any AnswersButton. Pauses rather than stops the timer so NO can resume it, and
    /// closes the lifeline overlays while the confirm panel is open.
    /// </summary>
    void QP_AnswerClick(int index, Answers ans)
    {
        currentAnswer = ans;
        currentSelectButtonIndex = index;
        panel_Confirm.SetActive(true);
        tp.TimePause();
        text_ConfirmQue.text = "Are You Sure? \"" + ans.text + "\" \nis true answer?";
        ov.DisbleObj();
        objFAFAnswer.SetActive(false);
        objExpertAnswer.SetActive(false);
        panel_FAF.SetActive(false);
        panel_Expert.SetActive(false);
        SoundManager.Instance.Play_ClickAnswerButton();
    }

    public void ButtonClick_YES()
    {
        // Stopping here keeps onTimeOver from firing during the reveal; the outcome is decided
        // only at the end of PlayAnswerAnimation.
        tp.StopTime();
        panel_Confirm.SetActive(false);
        panel_Disble.SetActive(true);
       
        StartCoroutine(PlayAnswerAnimation());
        SoundManager.Instance.Play_ButtonSound();
        
    }
    /// <summary>
    /// Flashes the chosen button between correct and wrong sprites every 0.2 s for about 2 s,
    /// roughly ten swaps starting with correct. It then rests 0.3 s on the normal sprite and shows
    /// the real result, lighting the correct button too on a wrong pick. After one more second it
    /// routes to GameComplete, CorrectAnswer or GameOver.
    /// </summary>
    IEnumerator PlayAnswerAnimation()
    {
        float aniTime = 2f;
        float waitTime = 0.2f;
        bool isCorrectSprite = true;
        AnswersButton selectButton = ansButton[currentSelectButtonIndex];
        while (aniTime > 0)
        {
            yield return new WaitForSeconds(waitTime);
            aniTime = aniTime - waitTime;
            if (isCorrectSprite)
            {
                isCorrectSprite = false;
                selectButton.buttonImage.sprite = correctSprite;

            }
            else
            {
                selectButton.buttonImage.sprite = wrongSprite;
                isCorrectSprite = true;
            }
        }
        selectButton.buttonImage.sprite = normalSprite;
        yield return new WaitForSeconds(0.3f);
        if (currentAnswer.isCorrect)
        {
            selectButton.buttonImage.sprite = correctSprite;
            SoundManager.Instance.Play_CorrectAnswer();
        }
        else
        {
            selectButton.buttonImage.sprite = wrongSprite;
            // GetCorrectOption gives -1 when no answer is marked correct, so every question needs
            // one correct answer for this index to be valid.
            ansButton[GetCorrectOption()].buttonImage.sprite = correctSprite;
            SoundManager.Instance.Play_WrongAnswer();
        }
        yield return new WaitForSeconds(1f);
        if (currentAnswer.isCorrect)
        {
            // Since curQueNo is already one past the current index, this holds on the last question.
            if (curQueNo == noOfQueInGame)
            {
                GameComplete();
            }
            else
            {
                CorrectAnswer();
            }
        }
        else
        {
            GameOver();
        }
    }

    public void ButtonClick_NO()
    {
        panel_Confirm.SetActive(false);
        tp.TimeResume();
        SoundManager.Instance.Play_ButtonSound();
    }

    /// <summary>
    /// Stops the correct-answer sound started by the reveal before the next question appears.
    /// </summary>
    public void ButtonClick_Next()
    {
        panel_CorrectResult.SetActive(false);
        NextQuestion();
        SoundManager.Instance.Play_ButtonSound();
        SoundManager.Instance.Stop_CorrectAnswer();
    }



    /// <summary>
    /// Re-enables the OV, FF and CQ lifelines; FAF is handled per question by NextQuestion and
    /// EnableSeeAnswerBtn.
    /// </summary>
    public void ButtonClick_Home()
    {
        ResetAll();
        if (onMainMenuClick != null)
        {
            onMainMenuClick.Invoke();
        }
        
        SoundManager.Instance.Play_ButtonSound();
    }
    #endregion

    #region Life Lines
    /// <summary>
    /// Usable only after the timer has run out. Maps correct index 0–3 to a letter; any other index
    /// leaves the previous text. First use: flag false, no ad, flag becomes true; second use shows
    /// the ad and clears it.
    /// </summary>
    public void ButtonClick_1_FAF()
    {
        panel_FAF.SetActive(true);
        int correctOption = GetCorrectOption();
        if(correctOption == 0)
        {
            text_FAFAnswer.text = "A";
        }
        else if (correctOption == 1)
        {
            text_FAFAnswer.text = "B";
        }
        else if (correctOption == 2)
        {
            text_FAFAnswer.text = "C";
        }
        else if (correctOption == 3)
        {
            text_FAFAnswer.text = "D";
        }
        objFAFAnswer.SetActive(true);
        button_FAF.interactable = false;
        SoundManager.Instance.Play_ClickLifeline();
        if (isSeenAnsSD)
        {
            ShowAds();
        }
        isSeenAnsSD = !isSeenAnsSD;
        
    }
    public void ButtonClick_2_OV()
    {
        int correctOption = GetCorrectOption();
        // SetOption is passed a 1-based option, so index 2 (C) is sent as 3.
        ov.SetOption(correctOption+1);
        button_OV.interactable = false;
        SoundManager.Instance.Play_ClickLifeline();
    }
    /// <summary>
    /// Picks one random wrong index and blanks every other wrong button with an empty Answers,
    /// leaving two choices; the retry loop needs at least two buttons to end.
    /// </summary>
    public void ButtonClick_3_FF()
    {
        int correctOption = GetCorrectOption();
        int randomOption;
        while (true)
        {
            randomOption = UnityEngine.Random.Range(0, ansButton.Count);
            if(correctOption != randomOption)
            {
                break;
            }
        }
        for (int i = 0; i < ansButton.Count; i++)
        {
            if(i != correctOption && i != randomOption)
            {
                ansButton[i].SetAnswer(new Answers());
            }
        }
        button_FF.interactable = false;
        SoundManager.Instance.Play_ClickLifeline();
    }

    /// <summary>
    /// Same letter mapping as FAF, but with no ad.
    /// </summary>
    public void ButtonClick_4_CQ()
    {
        panel_Expert.SetActive(true);
        int  correctOption = GetCorrectOption();
        if (correctOption == 0)
        {
            text_ExpertAnswer.text = "A";
        }
        else if (correctOption == 1)
        {
            text_ExpertAnswer.text = "B";
        }
        else if (correctOption == 2)
        {
            text_ExpertAnswer.text = "C";
        }
        else if (correctOption == 3)
        {
            text_ExpertAnswer.text = "D";
        }
        objExpertAnswer.SetActive(true);
        button_CQ.interactable = false;
        SoundManager.Instance.Play_ClickLifeline();
    }
    #endregion
    #region Botto Button Events
    public void ButtonClick_SoundToggle()
    {

    }

    public void ButtonClick_Ruppe()
    {
        // curQueNo - 1 is the index of the question on screen, e.g. 0 while the first question is
        // shown.
        ap.SetColorActive(curQueNo - 1);
        SoundManager.Instance.Play_ButtonSound();
    }
    #endregion

    #region SubFunction
    void CorrectAnswer()
    {
        panel_Confirm.SetActive(false);
        panel_CorrectResult.SetActive(true);
        panel_Question.SetActive(false);
        // Any language value other than "hindi" gives the English text.
        if (gm.sl == "hindi") //Hindi
        {
            text_correctAnswer.text = "सही उत्तर";
        }
        else
        {
            text_correctAnswer.text = "Correct Answer.";
        }
    }

    void GameOver()
    {
        panel_Confirm.SetActive(false);
        panel_GameOver.SetActive(true);
        panel_Question.SetActive(false);
        if (gm.sl == "hindi") //Hindi
        {
            text_gameover.text = "यह गलत जवाब था।. अगली बार किस्मत तुम्हारा साथ देगी. \n सही उत्तर :- " + GetCorrectStringOption();
        }
        else
        {
            text_gameover.text = "It was Wrong Answer. better luck next time. \n Correct Answer :- " + GetCorrectStringOption();
        }
        // Floors on a wrong answer: the last amount won is questionAmount[curQueNo - 2], so the
        // player keeps questionAmount[4] from curQueNo 6 on and questionAmount[9] from curQueNo 11 on.
        int winAmount = 0;
        if (curQueNo == noOfQueInGame + 1)
        {
            winAmount = questionAmount[noOfQueInGame - 1];
        }
        else if(curQueNo>= 11)
        {
            winAmount = questionAmount[9];
        }
        else if (curQueNo >= 6)
        {
            winAmount = questionAmount[4];
        }
        else
        {
            winAmount = 0;
        }
        text_gameoverWinAmount.text = "₹" + winAmount;
        // Invoke by name calls ShowAds on this component after 0.1 s.
        Invoke("ShowAds", 0.1f);
    }

    /// <summary>
    /// Reached when the last question is answered correctly and awards questionAmount[noOfQueInGame
    /// - 1]; both language branches set the same text.
    /// </summary>
    void GameComplete()
    {
        panel_Confirm.SetActive(false);
        panel_GameOver.SetActive(true);
        panel_Question.SetActive(false);
        if (gm.sl == "hindi") //Hindi
        {
            text_gameover.text = "Game Completed";
        }
        else
        {
            text_gameover.text = "Game Completed";
        }
        text_gameoverWinAmount.text = "₹" + questionAmount[noOfQueInGame - 1];
        Invoke("ShowAds", 0.1f);
    }

    /// <summary>
    /// Uses the same panels as GameOver, with a time-over message instead of the correct answer.
    /// </summary>
    void GameOver_TimeFinish()
    {
        panel_Confirm.SetActive(false);
        panel_GameOver.SetActive(true);
        panel_Question.SetActive(false);
        if (gm.sl == "hindi") //Hindi
        {
            text_gameover.text = "समय समाप्त";
        }
        else
        {
            text_gameover.text = "Time Over";
        }
        // Time-over floors use other steps than GameOver: questionAmount[3], [6] and [10], each
        // kept once it is won (curQueNo 5, 8 and 12 on).
        int winAmount = 0;
        if (curQueNo == noOfQueInGame + 1)
        {
            winAmount = questionAmount[noOfQueInGame - 1];
        }
        else if (curQueNo >= 12)
        {
            winAmount = questionAmount[10];
        }
        else if (curQueNo >= 8)
        {
            winAmount = questionAmount[6];
        }
        else if (curQueNo >= 5)
        {
            winAmount = questionAmount[3];
        }
        else
        {
            winAmount = 0;
        }
        text_gameoverWinAmount.text = "₹" + winAmount;
        Invoke("ShowAds", 0.1f);
    }
    

    void ShowAds()
    {
        Debug.Log("Show Ads");
        // Relies on InterstitialAdTest.instance being set.
        InterstitialAdTest.instance.ShowInterstitial();
    }

    string GetCorrectStringOption()
    {
        return currentQuestion.ans[GetCorrectOption()].text;
    }
    /// <summary>
    /// Returns the index of the first answer marked correct, or -1 if none is.
    /// </summary>
    int GetCorrectOption()
    {
        for (int i = 0; i < currentQuestion.ans.Count; i++)
        {
            if (currentQuestion.ans[i].isCorrect)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Hides every result and overlay panel; NextQuestion then shows the question panel.
    /// </summary>
    void SetAllOff()
    {
        panel_Confirm.SetActive(false);
        panel_CorrectResult.SetActive(false);
        panel_GameOver.SetActive(false);
        panel_Question.SetActive(false);
        panel_FAF.SetActive(false);
        panel_Expert.SetActive(false);
        objFAFAnswer.SetActive(false);
        objExpertAnswer.SetActive(false);
    }

    /// <summary>
    /// Leaves panels alone; switching screens is left to the onMainMenuClick handler in UIManager.
    /// </summary>
    void ResetAll()
    {
        curQueNo = 0;
        button_OV.interactable = true;
        button_FF.interactable = true;
        button_CQ.interactable = true;
    }

    /// <summary>
    /// Handler for TimePanel.onTimeOver; unlocks FAF for the question whose time ran out.
    /// </summary>
    void EnableSeeAnswerBtn()
    {
        Debug.Log("Enable Button");
        button_FAF.interactable = true;
    }
    #endregion
}
/// <summary>
/// Marked serializable so Unity can store these in serialized fields such as the question lists.
/// </summary>
[System.Serializable]
public class Questions
{
    public string text;
    public List<Answers> ans;
}
[System.Serializable]
public class Answers
{
    public string text;
    public bool isCorrect;
}
