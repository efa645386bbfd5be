/*
 * Separates native from native banner ads and declares their callback types.
 */
namespace AudienceNetwork
{
    internal enum NativeAdType
    {
        NativeAd,
        NativeBannerAd
    }

    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
}
