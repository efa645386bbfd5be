using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The audience-vote lifeline: shows a share for each option, the largest for the given one.
/// </summary>
public class OV : MonoBehaviour
{
    #region Object
    public GameObject obj; //Vote Panel
    public Image[] fillImages; //Option A to D
    public Text[] text_percent;
    #endregion

    /// <summary>
    /// option is 1-based. It gets 51 to 80; the rest, at most 49, is split among the other three,
    /// so the shares total 100.
    /// </summary>
    public void SetOption(int option)
    {
        obj.SetActive(true);
        int top = Random.Range(51, 81);
        int rest = 100 - top;
        int othersLeft = fillImages.Length - 1;
        for (int i = 0; i < fillImages.Length; i++)
        {
            int share = top;
            if (i != option - 1)
            {
                othersLeft--;
                share = othersLeft == 0 ? rest : Random.Range(0, rest + 1);
                rest = rest - share;
            }
            fillImages[i].fillAmount = share / 100f;
            text_percent[i].text = share + "%";
        }
    }

    public void DisbleObj()
    {
        obj.SetActive(false);
    }
}
