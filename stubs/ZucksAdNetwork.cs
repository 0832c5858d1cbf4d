// Stand-in for the Zucks ad network's components, an ad service: showing and hiding print a line.
using UnityEngine;

public class ZucksAdNetworkBanner : MonoBehaviour
{
    public void Show() => Engine.Print("[ad] Zucks banner shown");
    public void ShowRelative() => Engine.Print("[ad] Zucks relative banner shown");
    public void Hide() => Engine.Print("[ad] Zucks banner hidden");
}

public class ZucksAdNetworkInterstitial : MonoBehaviour
{
    public void ShowInterstitial() => Engine.Print("[ad] Zucks interstitial shown");
    public void HideInterstitial() => Engine.Print("[ad] Zucks interstitial hidden");
}
