/*
 * Declares native ad callbacks with the same public and id-carrying internal pairs, plus one that
 * reports validation success as a bool.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdHandlerValidationCallback(Boolean success);

    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
