using UnityEngine;

/// <summary>
/// The prize ladder: row i stands for QuestionPanel.questionAmount[i].
/// </summary>
public class AmounPanel : MonoBehaviour
{
    #region Object
    public GameObject[] colorObjects; //Highlight Of Each Row
    #endregion

    public void SetColorActive(int index)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < colorObjects.Length; i++)
        {
            colorObjects[i].SetActive(i == index);
        }
    }
}
