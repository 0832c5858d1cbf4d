/*
 * Shows the inherited interstitial on start and hides it when this component is destroyed.
 */
using UnityEngine;


/// <summary>
/// Zucksインタースティシャル広告を表示するスクリプト
/// </summary>
public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial {

    void Start()
    {
        base.ShowInterstitial();
    }

    void OnDestroy()
    {
        base.HideInterstitial();
    }
}
