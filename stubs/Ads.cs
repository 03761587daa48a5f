// Stand-in for the ad network: it says what it is asked and shows nothing.
using UnityEngine;

public class FlowAds : MonoBehaviour
{
    public void ShowFlowAds(float x, float y)
    {
        Engine.Log("ad: banner at " + x + "," + y);
    }

    public void HideFlowAds()
    {
        Engine.Log("ad: banner hidden");
    }
}

public static class Interstitial
{
    public static void Show()
    {
        Engine.Log("ad: interstitial");
    }
}
