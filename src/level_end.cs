/*
 * Builds the end-of-level screen when the scene starts: sets background volume from the Sound
 * setting, shows a Unity Ads video or else a ready interstitial, then fills the complete or fail
 * panel according to player.is_complete. A completed level scores remaining seconds times 10 plus
 * remaining hits times 50, adds that to TotalCoins and may raise HighestLevel. The button methods
 * load scenes by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class level_end : MonoBehaviour
{
    public GameObject levelComplete;
    public GameObject levelFail;
    int i_allCoins;
    int i_totTime;
    int i_hitleft;
    int i_tot;

    // Use this for initialization
    void Start()
    {
        //admob initialization

        admob.Admob.Instance().initAdmob(mainUI.banner, mainUI.inter);

        admob.Admob.Instance().loadInterstitial();

        if ( PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 1;
        }
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
        else if (admob.Admob.Instance().isInterstitialReady())

            admob.Admob.Instance().showInterstitial();

        if (player.is_complete == true)
        {
            levelComplete.SetActive(true);
            levelFail.SetActive(false);
            i_allCoins = PlayerPrefs.GetInt("TotalCoins");
            // TotalTime is the last countdown value written by level_handelling; example: 45
            // seconds and 2 hits give 450 + 100 = 550, and 7 seconds shows as 070 through the
            // "000" format.
            i_totTime = PlayerPrefs.GetInt("TotalTime") * 10;
            i_hitleft = level_handelling.i_hit * 50;
            i_tot = i_totTime + i_hitleft;
            GameObject.Find("t_time").GetComponent<Text>().text = "Time Left    : " + i_totTime.ToString("000");
            GameObject.Find("t_hit").GetComponent<Text>().text = "Hit Left     : " + i_hitleft.ToString("000");
            GameObject.Find("t_total").GetComponent<Text>().text = "Total Score  : " + i_tot.ToString("000");
            // i_allCoins was read before this write, so the score is added once per load of this
            // scene.
            PlayerPrefs.SetInt("TotalCoins", i_tot + i_allCoins);
            GameObject.Find("Coin_text").GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            unlock();
        }
        else
        {
            levelFail.SetActive(true);
            levelComplete.SetActive(false);
            GameObject.Find("Coin_text").GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void restart()
    {
        Application.LoadLevel(2);
    }

    public void next()
    {
        mainUI.isNotShowAdd = true;
        Application.LoadLevel(1);
    }

    public void menu()
    {
        Application.LoadLevel(1);
    }

    void unlock()
    {
        int sl = PlayerPrefs.GetInt("SelectLevel");
        int hg = PlayerPrefs.GetInt("HighestLevel");
        // Raises HighestLevel to the finished level only when that level is past it; example:
        // SelectLevel 4 with HighestLevel 3 stores 4, while replaying level 2 leaves it unchanged.
        if (sl >= hg + 1)
        {
            PlayerPrefs.SetInt("HighestLevel", sl);
        }
    }

    public void rateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busparking");
    }
}
