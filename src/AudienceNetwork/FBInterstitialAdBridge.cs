/*
 * Declares interstitial ad callbacks: the public ones take nothing or an error string, and the
 * internal ones also take an integer id.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
