/*
 * Lets the player get one of two boosters, auto-shot or auto-run, chosen by the autoshot flag. The
 * player can pay 150 coins through ManagerScript or finish a Unity Ads rewarded video. Both paths
 * set the same manager flag, hide the offer panel and show the reward panel. The manager is looked
 * up in Start, so Buy and the ad callback depend on Start having run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BusterOnline : MonoBehaviour
{
    private ManagerScript manager;
    public bool autoshot;
    public GameObject button;
    public GameObject propaganda;
    public GameObject ganhou;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
    }

    public void Buy()
    {
        // With fewer than 150 coins nothing happens.
        if (manager.moedas >= 150)
        {
            if (autoshot)
            {
                manager.busterautoshot = true;
            }
            else
            {
                manager.busterautorun = true;
            }

            manager.RemoveMoedas(150);
            FindObjectOfType<AudioManager>().Play("Buy");
            propaganda.SetActive(false);
            ganhou.SetActive(true);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs when the ad ends; only a finished view grants the booster,
            // while skipped or failed views are just logged.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                if (autoshot)
                {
                    manager.busterautoshot = true;
                }
                else
                {
                    manager.busterautorun = true;
                }

                propaganda.gameObject.SetActive(false);
                button.SetActive(false);
                ganhou.SetActive(true);
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
