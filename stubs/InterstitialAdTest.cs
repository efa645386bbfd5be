// Stand-in for the ad network's interstitial ad, which cannot run here: showing an ad only logs it.
using UnityEngine;

public class InterstitialAdTest : MonoBehaviour
{
    public static InterstitialAdTest instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("Interstitial ad shown");
    }
}
