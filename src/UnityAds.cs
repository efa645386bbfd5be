using UnityEngine;

/// <summary>
/// Shared through Instance, set in Awake; ShowVideo does nothing.
/// </summary>
public class UnityAds : MonoBehaviour
{
    public static UnityAds Instance;
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowVideo()
    {
    }
}
