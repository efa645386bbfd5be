/*
 * Declares parameterless and error-message callback types for interstitial ad events.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
