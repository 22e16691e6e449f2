/*
 * Sets up and times one parking level. Start hides every level, vehicle and weather object, then
 * activates the level at index SelectLevel - 1 and the vehicle at index VehicleSelection, paints
 * chosen material slots with VehicleColorSelected, and applies that level's spawn point, weather
 * and skybox. Update counts down from 120 seconds and writes the whole seconds to TotalTime each
 * frame; when time runs out it pauses the game and opens the video panel. A finished rewarded
 * video grants 10 seconds or one hit according to reward_type, while a failed or skipped one, or
 * skip, loads build index 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class level_handelling : MonoBehaviour {
         
    /// <summary>
    /// Indexed by SelectLevel - 1, so level 1 uses element 0 and the array needs one entry per
    /// selectable level (15 with the branches below).
    /// </summary>
    public GameObject[] level;

    /// <summary>
    /// Indexed by VehicleSelection (0 to 2 below); rain and snow are indexed by the same value, so
    /// each holds one effect per vehicle.
    /// </summary>
    public GameObject[] vehicles_;
    /// <summary>
    /// Both this and door_mat are indexed by VehicleColorSelected, so each needs an entry for every
    /// selectable color.
    /// </summary>
    public Material[] veh_mat1;
    Material[] mats1;
    public GameObject vehicle1;

    public Material[] door_mat;
    Material[] mats_door;
    public GameObject door;

    Material[] mats2;
    public GameObject vehicle2;

    Material[] mats3;
    public GameObject vehicle3;

    public GameObject bus;
    public GameObject video_pannel;
    public GameObject video_fail;
    /// <summary>
    /// Spawn points; the level branches use indices 0 to 5, and levels 12, 14 and 15 also take the
    /// point's rotation.
    /// </summary>
    public GameObject[] bus_pos;
    /// <summary>
    /// Seconds left on the countdown, kept as a float so fractional frame times accumulate.
    /// </summary>
    private float time;

    int min, sec;

    int i_level;
    int i_envType;
    public static int checkpoint = 0;
    /// <summary>
    /// Hits left, static so level_end can read it for the score after the scene changes; each level
    /// starts it at 3.
    /// </summary>
    public static int i_hit;
    public static int reward_type;

    public Material SkyNight;
    public Material SkyDay;
    public GameObject[] rain;
    public GameObject[] snow;

    string zone = "rewardedVideo";


    // Use this for initialization
    void Start()
    {
        // Assumes rain and snow each hold at least three entries, one per vehicle.
        for(int i=0;i<3;i++)
        {
            rain[i].SetActive(false);
            snow[i].SetActive(false);
        }
        // reward_type picks the video reward. At 0 the reward is 10 seconds; any other value adds one hit.
        reward_type = 0;
        zone = "rewardedVideo";

        i_hit = 0;
        time = 120;
        i_hit = 3;
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 1;
        }
            for (int i = 0; i < level.Length; i++)
        {
            level[i].SetActive(false);
        }

        for(int j=0;j< vehicles_.Length; j++)
        {
            vehicles_[j].SetActive(false);
        }

        // SelectLevel must be at least 1, since a missing key reads as 0 and level[-1] throws.
        i_level = PlayerPrefs.GetInt("SelectLevel");
        level[i_level - 1].SetActive(true);
        // timeScale carries across scene loads, so this undoes a pause left by the timeout branch.
        Time.timeScale = 1f;
        {
            // A VehicleSelection outside 0 to 2 activates no vehicle here, yet the level branches
            // below still index vehicles_ with it.
            if (PlayerPrefs.GetInt("VehicleSelection") == 0)
            {
                vehicles_[0].SetActive(true);
                // Renderer.materials returns a copy of the array, so the edited array must be
                // assigned back for the change to show.
                mats1 = vehicle1.GetComponent<Renderer>().materials;
                // Replaces only slot 1 of vehicle1, and slot 0 of door below, with the chosen
                // color.
                mats1[1] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                vehicle1.GetComponent<Renderer>().materials = mats1;
                mats_door = door.GetComponent<Renderer>().materials;
                mats_door[0] = door_mat[PlayerPrefs.GetInt("VehicleColorSelected")];
                door.GetComponent<Renderer>().materials = mats_door;
            }
            else if (PlayerPrefs.GetInt("VehicleSelection") == 1)
            {
                vehicles_[1].SetActive(true);
                mats2 = vehicle2.GetComponent<Renderer>().materials;
                // vehicle2 takes the color in slot 10 only, so its renderer needs at least 11
                // materials.
                mats2[10] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                vehicle2.GetComponent<Renderer>().materials = mats2;
            }
             else if (PlayerPrefs.GetInt("VehicleSelection") == 2)
            {
                vehicles_[2].SetActive(true);
                mats3 = vehicle3.GetComponent<Renderer>().materials;
                // vehicle3 takes the same color in nine slots up to 20, so its renderer needs at
                // least 21 materials.
                mats3[4] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[5] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[6] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[7] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];

                mats3[11] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
               mats3[14] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[15] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[18] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                mats3[20] = veh_mat1[PlayerPrefs.GetInt("VehicleColorSelected")];
                vehicle3.GetComponent<Renderer>().materials = mats3;
            }
            // Every branch resets time to 120 and i_hit to 3 and picks a spawn point and skybox;
            // rain and snow pick their effect by vehicle index. Example: level 4 with vehicle 1
            // turns on snow[1], the night sky and spawn point bus_pos[0].
            if (i_level == 1)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 2)
            {
                // Level 2 relies on the activation done above rather than repeating it.
                rain[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 3)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 4)
            {
                snow[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 5)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 6)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 7)
            {
                rain[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                RenderSettings.skybox = SkyDay;
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                // Level 7 is the only one spawning at bus_pos[1].
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[1].transform.position;
            }
            else if (i_level == 8)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 9)
            {
                snow[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[0].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 10)
            {    
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[2].transform.position;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 11)
            {
                rain[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[2].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 12)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[3].transform.position;
                // Levels 12, 14 and 15 copy the spawn rotation as well; the others keep the
                // vehicle's rotation from the scene.
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.rotation = bus_pos[3].transform.rotation;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 13)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[2].transform.position;
                RenderSettings.skybox = SkyDay;
            }
            else if (i_level == 14)
            {
                snow[PlayerPrefs.GetInt("VehicleSelection")].SetActive(true);
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[4].transform.position;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.rotation = bus_pos[4].transform.rotation;
                RenderSettings.skybox = SkyNight;
            }
            else if (i_level == 15)
            {
                level[i_level - 1].SetActive(true);
                time = 120;
                i_hit = 3;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.position = bus_pos[5].transform.position;
                vehicles_[PlayerPrefs.GetInt("VehicleSelection")].transform.rotation = bus_pos[5].transform.rotation;
                RenderSettings.skybox = SkyDay;
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        // The countdown only runs while player.is_complete is false, so a finished level freezes
        // time and TotalTime at their last values.
        if (player.is_complete == false )
        {
            // The check comes before the subtraction, so the last counted frame can push time
            // slightly below 0; the else branch takes over on the next frame.
            if (time >= 0)
            {
                time = time - Time.deltaTime;

                // Example: time 75.4 casts to 75, giving min 1 and sec 15, shown as 01 : 15.
                min = ((int)time / 60);
                sec = ((int)time % 60);

                GameObject.Find("Time").GetComponent<Text>().text = min.ToString("00") + " : " + sec.ToString("00");
                // Written every frame so level_end reads the final value; a slightly negative time
                // truncates toward zero and stores 0.
                PlayerPrefs.SetInt("TotalTime", (int)time);
            }
            else
            {
                // Update still runs at timeScale 0 with a deltaTime of 0. This branch therefore
                // repeats every frame until a reward resets time, and keeps reward_type at 0 so a finished
                // video grants time.
                reward_type = 0;
                playUI.isTime = false;
                video_pannel.SetActive(true);
                GameObject.Find("reward_Text").GetComponent<Text>().text = "Watch Video To Get More Time";
                // timeScale 0 freezes physics and deltaTime until a video result or skip restores
                // 1.
                Time.timeScale = 0f;
            }       
        }
    }

    public void watch_video()
    {
        // The outcome arrives in AdCallbackhandler, which also clears the pause set by the timeout
        // branch.
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        Advertisement.Show(zone, options);
    }

    public void skip()
    {
        video_pannel.SetActive(false);
        Application.LoadLevel(3);
        // timeScale persists into the loaded scene, so it is restored here.
        Time.timeScale = 1f;
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            // Finished resumes the game, then reward_type 0 restarts the countdown at 10 seconds;
            // the label shows 10 until the next Update reformats it as min : sec. Any other
            // reward_type adds one hit.
            case ShowResult.Finished:
                Time.timeScale = 1f;
                video_pannel.SetActive(false);
                playUI.isTime = true;
                if(reward_type == 0)
                {
                    time = 10;
                    GameObject.Find("Time").GetComponent<Text>().text = time.ToString("00");
                }
                else
                {
                // Hit Success
                    i_hit = i_hit+1;
                    GameObject.Find("lives_text").GetComponent<Text>().text = i_hit.ToString("00");
                }
                break;
            // Failed and Skipped both resume time, show video_fail and load build index 3, the
            // same scene skip loads.
            case ShowResult.Failed:               
                Time.timeScale = 1f;
                video_pannel.SetActive(false);
                video_fail.SetActive(true);
                loadNext();
                break;
            case ShowResult.Skipped:
                Time.timeScale = 1f;
                video_pannel.SetActive(false);
                video_fail.SetActive(true);
                loadNext();
                //indicates the ad is skipped
                break;
        }

    }

    void loadNext()
    {
        Application.LoadLevel(3);
    }
}
