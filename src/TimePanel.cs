using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Using This Script We Will Play With Time
/// </summary>
public class TimePanel : MonoBehaviour
{

    #region Event
    //This Means, This Is Tell Next Object that Time Is Pause
    public delegate void TimePanelEvent();
    /// <summary>
    /// Raised once when fewer than one second is left.
    /// </summary>
    public static event TimePanelEvent onTimeOver;
    #endregion
    #region Object
    //Current Time Stop/Pause or Not
    public bool isPause = false;
    //We Want Show TimerText
    public Text text_time;
    public GameObject panel_Time;
    //Fill range Will ber Set Hear
    public Image[] fillImages;
    //Timer Will Be Start or Not
    private bool isStart = false;
    //Question Time. 30 Means 30 Second User Have to Select
    public int questionTime = 45;
    //Current Question Time
    private float qTime;
    #endregion

    #region Unity Function
    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }
        else if (Input.GetKeyDown(KeyCode.B))
        {
            StopTime();
        }

        // The countdown runs only after StartTime and while not paused.
        if (!isPause && isStart)
        {
            //Timer Run
            qTime -= Time.deltaTime;

            // Show In Text
            text_time.text = "" + (int)qTime;

            //Rotate Fill Range with time. So use will show colorfull time line in Image Fill Range
            float value = 1 - (qTime / questionTime);
            SetFillImageByValue(value);
            //Time Over Next Question
            if (qTime < 1)
            {
                isPause = true;
                Debug.Log("Time Over");
                if (onTimeOver != null)
                {
                    onTimeOver.Invoke();
                    // The timer stops here only when the event has a listener.
                    StopTime();
                }
            }
        }
    }
    #endregion

    #region Time Management
    //Once Per Question Call
    public void StartTime(int second)
    {
        isStart = true;
        isPause = false;
        panel_Time.SetActive(true);
        //Time Setup
        questionTime = second;
        qTime = questionTime;
        SetFillImageByValue(0);
    }

    //Stop Session
    public void StopTime()
    {
        isStart = false;
        isPause = true;
        panel_Time.SetActive(false);
    }

    public void TimePause()
    {
        isPause = true;
    }

    public void TimeResume()
    {
        isPause = false;
    }
    //Represeant Current Timer Value In Fill Range
    private void SetFillImageByValue(float value)
    {
        for (int i = 0; i < fillImages.Length; i++)
        {
            fillImages[i].fillAmount = value;
        }
    }

    #endregion
}
