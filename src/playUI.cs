/*
 * Handles the in-game controls of the gameplay scene. Start re-initialises AdMob with the IDs that
 * mainUI stored and resets the pause, camera and control state. pause shows a Unity Ads video if
 * one is ready, otherwise an interstitial, then nearly freezes time and opens the pause panel;
 * resume undoes this. changeControl cycles the vehicle's steering through three modes, and
 * change_cam swaps between two cameras. The remaining handlers load scene 1 or 2, open store
 * pages, set isTime or play the horn.
 */
using UnityEngine;

using admob;
using UnityEngine.Advertisements;

public class playUI : MonoBehaviour {

	public GameObject pauseUI;
	public GameObject[] btn;
	/// <summary>
	/// control_mode is the steering mode that the next changeControl call will apply; it is static and reset
	/// in Start so each level begins at mode 0.
	/// </summary>
	public static int control_mode = 0;
	/// <summary>
	/// False after Start and true once press_ok runs; player clears it when the extra-hit video
	/// panel opens.
	/// </summary>
	public static bool isTime;
	/// <summary>
	/// 0 means the main camera is active, 1 the top camera.
	/// </summary>
	int i_cam_val;


	void Start () {
		admob.Admob.Instance ().initAdmob(mainUI.banner, mainUI.inter);
		admob.Admob.Instance ().loadInterstitial ();
	
		isTime = false;
		pauseUI.SetActive (false);
		Time.timeScale = 1f;

		i_cam_val = 0;

		control_mode = 0;
	}

	void Update () {
		
	}

	public void pause()
	{
		if (Advertisement.IsReady()) {
			Advertisement.Show("video");
		}else if(admob.Admob.Instance().isInterstitialReady() == true)
		{
			
			admob.Admob.Instance().showInterstitial();
			
		}

		// resume sets the scale back to 1.
		Time.timeScale = 0.000001f;
		pauseUI.SetActive (true);

		// The steering wheel is turned off while paused and back on at resume; control_mode 1 here means
		// the wheel mode was the last one applied.
		if (control_mode == 1) {
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}

	}

	public void resume()
	{
		Time.timeScale = 1f;
		pauseUI.SetActive (false);

		if (control_mode == 1) {
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		}
	}

	public void change_cam()
	{
		if (i_cam_val == 0) {
			i_cam_val = 1;
			GameObject.Find ("RCCMainCamera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("TopCamera").GetComponent<Camera> ().enabled = true;
		} else if (i_cam_val == 1) {
			i_cam_val = 0;
			GameObject.Find ("RCCMainCamera").GetComponent<Camera> ().enabled = true;
			GameObject.Find ("TopCamera").GetComponent<Camera> ().enabled = false;
		}
	}

	/// <summary>
	/// Scene 1 is the scene that mainUI runs in.
	/// </summary>
	public void menu()
	{
		Application.LoadLevel (1);
	}

	public void restart()
	{
		Application.LoadLevel (2);
	}

	public void rateUs()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.busparking");
	}

	public void moreGames()
	{
		Application.OpenURL ("https://play.google.com/store/search?q=Example+Games");
	}
	public void tuk_tuk_Add()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.busparking");
	}

	/// <summary>
	/// Applies the mode in control_mode, shows its button, then advances the counter. For example,
	/// 0 turns on wheel steering and leaves 1, 1 turns on accelerometer steering and leaves 2, and
	/// 2 turns both off and wraps to 0. After wheel mode is applied the value is 1, which is what
	/// pause and resume test.
	/// </summary>
	public void changeControl()
	{

		if (control_mode == 0) {
			btn [0].SetActive (false);
			btn [1].SetActive (true);
			btn [2].SetActive (false);

			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
		} else if (control_mode == 1) {
			btn [0].SetActive (false);
			btn [1].SetActive (false);
			btn [2].SetActive (true);
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
		} else {
			btn [0].SetActive (true);
			btn [1].SetActive (false);
			btn [2].SetActive (false);
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag ("vehicle").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
		}

		control_mode++;
		if (control_mode == 3) {
			control_mode = 0;
		}

	}

	/// <summary>
	/// Sets the flag that player later clears when the video panel opens.
	/// </summary>
	public void press_ok()
	{
		isTime = true;
	}
	public void bus_horn()
	{
		GameObject.Find ("bus_horn").GetComponent<AudioSource>().Play();
	}
}
