/*
 * Internal contract for ad settings: test devices, URL prefix and child-directed flag.
 */
namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
		void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
        void setIsChildDirected(bool childDirected);
    }
}
