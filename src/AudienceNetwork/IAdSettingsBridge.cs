/*
 * Internal contract for registering test device ids and setting a URL prefix.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
