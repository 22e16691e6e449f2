/*
 * Shows a rewarded video from the rewardedVideo zone and applies its result: a finished view adds
 * 500 coins to TotalCoins and to the Coin_text label, while a failed or skipped view shows the
 * rewarded object for 2.5 seconds. Every result hides not_enough_coin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    string zone = "rewardedVideo";
    public GameObject not_enough_coin;

    public GameObject rewarded;

    void Awake()
    {
        zone = "rewardedVideo";
    }

    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        
        Advertisement.Show(zone, options);
    }
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                not_enough_coin.SetActive(false);
                // GetInt returns 0 for a missing key, so a first reward sets the total to 500.
                int i_coins = PlayerPrefs.GetInt("TotalCoins");
                i_coins = i_coins + 500;
                GameObject.Find("Coin_text").GetComponent<Text>().text = i_coins.ToString();
                PlayerPrefs.SetInt("TotalCoins",i_coins);
                break;
            case ShowResult.Failed:
                not_enough_coin.SetActive(false);
                rewarded.SetActive(true);
                // Invoke finds RemoveRewardedVid by its name as a string, so renaming that method
                // stops the panel from being hidden.
                Invoke("RemoveRewardedVid",2.5f);
                break;
            case ShowResult.Skipped:
                not_enough_coin.SetActive(false);
                rewarded.SetActive(true);
                Invoke("RemoveRewardedVid",2.5f);
                //indicates the ad is skipped
                break;
        }
    }

    void RemoveRewardedVid()
    {
        rewarded.SetActive(false);
    }
}
