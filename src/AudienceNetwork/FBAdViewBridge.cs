/*
 * Declares the callback types for ad views: the public ones take nothing or an error string, the
 * internal ones also take an integer id, and AdSize numbers three banner heights.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);

    public enum AdSize
    {
        BANNER_HEIGHT_50 = 0,
        BANNER_HEIGHT_90 = 1,
        RECTANGLE_HEIGHT_250 = 2
    }

    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
