/*
 * Drives the level-select menu. setBtn enables buttons only up to HighestLevel + 1, and each
 * levelN method stores N in SelectLevel and moves on through common when HighestLevel is at least
 * N - 1. common plays the click sound when Sound is 1, hides the level panel, shows the vehicle
 * canvas and resets vehicle_selection.counter. press_left and press_right switch between two
 * button groups.
 */
using UnityEngine;
using UnityEngine.UI;

public class level_selection : MonoBehaviour {

    public GameObject loading;
    public GameObject vehicle_sel;

    public GameObject level_sel;

    public GameObject left,right,group1,group2;

    /// <summary>
    /// Cached HighestLevel; each levelN press reads it again, so unlocks saved since Start are
    /// honored.
    /// </summary>
    int hl;
    public GameObject[] button;
    // Use this for initialization
    void Start () {
        setBtn();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void setBtn()
    {
        hl = PlayerPrefs.GetInt("HighestLevel");

        // button needs at least 14 entries. All are enabled first, then those from index hl + 1 upward
        // are disabled. Example: with hl 3, levels 1 to 4 can be pressed. Only these 14 buttons
        // are toggled, so level 15 is gated only by the check in level15.
        for (int i = 0; i < 14; i++ ) 
        {
            button[i].GetComponent<Button>().interactable = true;
        }
        for (int i = hl + 1; i < 14; i++)
        {
            button[i].GetComponent<Button>().interactable = false;
        }
    }

     public void level1()
    {
        // Level 1 has no unlock check and is always playable.
        PlayerPrefs.SetInt("SelectLevel", 1);
       common();
    }

    public void level2()
    {
        // SelectLevel is stored before the check, so a refused press still changes it while
        // leaving the menu as it is.
        PlayerPrefs.SetInt("SelectLevel", 2);
        hl = PlayerPrefs.GetInt("HighestLevel");
        // Level N opens when HighestLevel is at least N - 1; on a fresh save HighestLevel reads 0,
        // so only level 1 passes until level_end raises it as levels are finished.
        if (hl >= 1)
        {
            common();
        }
    }

    public void level3()
    {
        PlayerPrefs.SetInt("SelectLevel", 3);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 2)
        {
            common();
        }
    }

    public void level4()
    {
        PlayerPrefs.SetInt("SelectLevel", 4);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 3)
        {
            common();
        }
    }

    public void level5()
    {
        PlayerPrefs.SetInt("SelectLevel", 5);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 4)
        {
            common();
        }
    }

    public void level6()
    {
        PlayerPrefs.SetInt("SelectLevel", 6);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 5)
        {
            common();
        }
    }

    public void level7()
    {
        PlayerPrefs.SetInt("SelectLevel", 7);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 6)
        {
            common();
        }
    }

    public void level8()
    {
        PlayerPrefs.SetInt("SelectLevel", 8);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 7)
        {
            common();
        }
    }

    public void level9()
    {
        PlayerPrefs.SetInt("SelectLevel", 9);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 8)
        {
            common();
        }
    }

    public void level10()
    {
        PlayerPrefs.SetInt("SelectLevel", 10);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 9)
        {
            common();
        }
    }

    public void level11()
    {
        PlayerPrefs.SetInt("SelectLevel", 11);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 10)
        {
            common();
        }
    }

    public void level12()
    {
        PlayerPrefs.SetInt("SelectLevel", 12);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 11)
        {
            common();
        }
    }

    public void level13()
    {
        PlayerPrefs.SetInt("SelectLevel", 13);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 12)
        {
            common();
        }
    }

    public void level14()
    {
        PlayerPrefs.SetInt("SelectLevel", 14);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 13)
        {
            common();
        }
    }

    public void level15()
    {
        PlayerPrefs.SetInt("SelectLevel", 15);
        hl = PlayerPrefs.GetInt("HighestLevel");
        if (hl >= 14)
        {
            common();
        }
    }

    /// <summary>
    /// common does not load a scene; it only swaps to the vehicle picker, so the level is chosen
    /// here but not started.
    /// </summary>
    void common()
    {
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("click").GetComponent<AudioSource>().Play();
        }
        level_sel.SetActive(false);
        vehicle_sel.GetComponent<Canvas>().enabled = true;
        // Resets the shared static vehicle_selection.counter to 0 on every accepted level press.
        vehicle_selection.counter = 0;
    }

    /// <summary>
    /// Build index 2 is the scene that level_end.restart also loads.
    /// </summary>
    void loadNext()
    {
        Application.LoadLevel(2);
    }

    /// <summary>
    /// The two arrow buttons are kept opposite: the one just pressed is disabled and the other
    /// enabled, and exactly one group is visible.
    /// </summary>
    public void press_left()
    {
        left.GetComponent<Button>().interactable = false;
        right.GetComponent<Button>().interactable = true;
        group1.SetActive(true);
        group2.SetActive(false);
    }

    public void press_right()
    {
        left.GetComponent<Button>().interactable = true;
        right.GetComponent<Button>().interactable = false;
        group2.SetActive(true);
        group1.SetActive(false);
    }

}
