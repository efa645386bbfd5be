using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the four answer buttons: shows its answer and reports a click with its place and answer.
/// </summary>
public class AnswersButton : MonoBehaviour
{
    #region Event
    public delegate void AnswersButtonEvent(int index, Answers ans);
    public static event AnswersButtonEvent onClick;
    #endregion
    #region Object
    public int index; //Place In QuestionPanel.ansButton, 0 to 3
    public Text text_answer;
    public Image buttonImage;
    private Answers answer;
    #endregion

    public void SetAnswer(Answers ans)
    {
        answer = ans;
        text_answer.text = ans.text;
    }

    public void ButtonClick()
    {
        if (onClick != null)
        {
            onClick.Invoke(index, answer);
        }
    }
}
