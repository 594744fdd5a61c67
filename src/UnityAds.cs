using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad wrapper: shows a placement ("video" or "imagem") when it is ready.
/// </summary>
public class UnityAds : MonoBehaviour
{
    public void ShowRewardedAd(string placement)
    {
        if (Advertisement.IsReady(placement))
        {
            Advertisement.Show(placement);
        }
    }
}
