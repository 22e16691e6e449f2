/*
 * Runs the main-menu scene. Start sets up the ad services, keeps the screen awake and restores
 * music volume from the saved "Sound" preference. It then either opens level selection at once or
 * shows a loading panel, tries an interstitial and opens the main menu. Button handlers switch
 * between the menu, environment, level, vehicle and quit panels, open store pages, share text and
 * start scene 2. The static flags isNotShowAdd and is_music keep their values across scene loads,
 * and most handlers call clickSound first.
 */
using UnityEngine;
using admob;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class mainUI : MonoBehaviour {

	public static string bannerId = null; 
	public GameObject mainMenu, levelSelection, loading, quitPannel, soundOn, soundOff, videoAddPanel,enviromentSel,coin_bar,msg1Panel,msg2Panel;
	public static string admob_Inst;
	private string body = "Download and The most exciting and challenging City Dr Bus Parking 3D game with realistic effect. It contains Beautiful City HD environment with easy and smooth controls of heavy buses. "+
		 "https://play.google.com/store/apps/details?id=com.example.busparking";
	/// <summary>
	/// When true at Start, the loading panel and ad are skipped and level selection opens with the
	/// coin bar; Start then clears it so the next load takes the ad path.
	/// </summary>
	public static bool isNotShowAdd;
	/// <summary>
	/// 0 while music is on and 1 while muted, the reverse of the saved "Sound" value; sound_on
	/// reads it to pick the toggle direction.
	/// </summary>
	private int soundVal;
	public GameObject truck;

	bool is_show_Add;

	/// <summary>
	/// False only on the first Start of a run, which forces sound on and saves "Sound" = 1; later
	/// Starts apply the saved value instead.
	/// </summary>
	public static bool is_music;

	/// <summary>
	/// Static so playUI can pass the same ad IDs to initAdmob in the gameplay scene.
	/// </summary>
	public static string banner, inter;

	// Use this for initialization
	void Start () {
		coin_bar.SetActive(false);

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		banner = "YOUR_ADMOB_BANNER_ID";
		inter = "YOUR_ADMOB_INTERSTITIAL_ID";
		Admob.Instance ().initAdmob(banner, inter);
		Admob.Instance ().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
		Admob.Instance ().loadInterstitial ();

		GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1f; 

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		soundVal = 0;
		soundOn.SetActive (true);
		soundOff.SetActive (false);

		quitPannel.SetActive (false);

		// Needed because playUI.pause leaves the time scale near zero and playUI.menu loads this
		// scene without restoring it.
		Time.timeScale = 1f;//The normal speed and the game continue
		mainMenu.SetActive (false);
		loading.SetActive (false);

		if (isNotShowAdd) {
			coin_bar.SetActive(true);
			isNotShowAdd = false;
				
			levelSelection.SetActive (true);
			GameObject.Find ("Coin_text").GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
			
		} else {
			
				// The interstitial is tried at 1 s and the menu appears at 7 s, with the loading
				// panel covering the gap.
				Invoke ("showAdd", 1f);
				loading.SetActive (true);
				levelSelection.SetActive (false);
				Invoke ("showMenu", 7f);
		}

		if(!is_music){
			is_music = true;
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1f;
			PlayerPrefs.SetInt ("Sound", 1);
		}
		else{

			// Volume 0 matches soundVal 1, so the next sound_on press turns music back on.
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 0f; 
				soundOff.SetActive(true);
				soundOn.SetActive(false);
				soundVal = 1;
			} else {
				GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1f; 
				soundOff.SetActive(false);
				soundOn.SetActive(true);
				soundVal = 0;
			}
		}

	}

	/// <summary>
	/// If no interstitial has loaded yet, nothing is shown and there is no retry.
	/// </summary>
	void showAdd()
	{
		if (Admob.Instance ().isInterstitialReady ()) {
			Admob.Instance ().showInterstitial ();
		}
	}

	void showMenu()
	{
		
		loading.SetActive (false);
		mainMenu.SetActive (true);
		coin_bar.SetActive(true);
		GameObject.Find ("Coin_text").GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Play()
	{
		clickSound ();
		mainMenu.SetActive (false);

		levelSelection.SetActive (true);
	}
	
	/// <summary>
	/// Environment 0 is always open; 1 and 2 need "MountainOpen" or "DesertOpen" saved as 1,
	/// otherwise a message panel appears. The choice is saved in "SelectEnviroment" before setBtn
	/// runs. Any other value only plays the click.
	/// </summary>
	public void env_selection(int val)
	{clickSound ();
	
		if (val == 0) {
			PlayerPrefs.SetInt("SelectEnviroment",val);
			GameObject.Find("GameObject").GetComponent<level_selection>().setBtn();
			Invoke("NextWait",0.01f);
		} else if (val == 1) {
			if (PlayerPrefs.GetInt ("MountainOpen") == 1) {
				PlayerPrefs.SetInt ("SelectEnviroment", val);
				GameObject.Find ("GameObject").GetComponent<level_selection> ().setBtn ();
				Invoke ("NextWait", 0.01f);
			} else {
				msg1Panel.SetActive (true);
			}
		} else if (val == 2) {
			if (PlayerPrefs.GetInt ("DesertOpen") == 1) {
				PlayerPrefs.SetInt ("SelectEnviroment", val);
				GameObject.Find ("GameObject").GetComponent<level_selection> ().setBtn ();
				Invoke ("NextWait", 0.01f);
			} else {
				msg2Panel.SetActive (true);
			}
		}

	}

	void NextWait()
	{
		enviromentSel.SetActive(false);
		levelSelection.SetActive(true);
	}

	public void pannel_cross()
	{
		msg1Panel.SetActive (false);
		msg2Panel.SetActive (false);
	}

	public void rate_us()
	{clickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.busparking");
	}

	public void more_games()
	{clickSound ();
		Application.OpenURL ("https://play.google.com/store/search?q=Example+Games");
	}

	/// <summary>
	/// Builds an Android ACTION_SEND intent with body as plain text and starts it from Unity's
	/// current activity through a "Share Via" chooser.
	/// </summary>
	public void share()
	{clickSound ();
		
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via"); currentActivity.Call ("startActivity", jChooser);

	}


	/// <summary>
	/// Flips between muted and playing and saves the new state, so the next Start restores it.
	/// </summary>
	public void sound_on()
	{clickSound ();
		if (soundVal == 0) {
			PlayerPrefs.SetInt ("Sound", 0);
			soundVal = 1;
			soundOff.SetActive (true);
			soundOn.SetActive (false);
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 0f; 
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			soundVal = 0;
			soundOff.SetActive (false);
			soundOn.SetActive (true);
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1f; 
		}
	}

	public void backFromEnvSel()
	{
		clickSound ();
		mainMenu.SetActive (true);
		enviromentSel.SetActive (false);
	}

	public void backFromLevlSel()
	{
		clickSound ();
		levelSelection.SetActive (false);
		mainMenu.SetActive (true);
	}

	public void backFromVehicleSel()
	{
		clickSound ();
		levelSelection.SetActive (true);
		GameObject.Find ("VehicleSelectionCan").GetComponent<Canvas> ().enabled = false;
	}

	/// <summary>
	/// The 5 second wait keeps the loading panel visible before scene 2 loads.
	/// </summary>
	public void VehicleSelSelect()
	{
		loading.SetActive (true);
		Invoke ("loadNext", 5f);
	}

	void loadNext()
	{
		Application.LoadLevel (2);
	}

	public void quit()
	{
		clickSound ();
		quitPannel.SetActive (true);
	}

	public void yes()
	{
		clickSound ();
		Application.Quit ();
	}

	public void no()
	{
		clickSound ();
		quitPannel.SetActive (false);
	}

	/// <summary>
	/// Plays only when "Sound" is exactly 1.
	/// </summary>
	void clickSound()
	{
 		if (PlayerPrefs.GetInt ("Sound") == 1) {
			GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		}
	}
}
