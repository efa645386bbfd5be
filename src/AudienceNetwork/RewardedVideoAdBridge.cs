/*
 * Declares parameterless and error-message callback types for rewarded video events.
 */
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeCallback();
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}
