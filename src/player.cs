/*
 * Tracks the player vehicle's crashes and parking. Each hit on a "Blocker" costs one life in
 * level_handelling.i_hit, with a half-second cooldown. The third counted hit opens the
 * rewarded-video panel and stops time. Staying in the "parking_point" trigger fills the "filled"
 * bar over 150 calls. When it is full, the vehicle is frozen, an orbiting camera takes over, the
 * remaining hits are saved and scene 3 loads after 10 s. Leaving any trigger empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour {

	public GameObject video_pannel,video_fail;
	float counter;
	float hit_counter;
	bool is_hit;

	public static bool is_complete = false;

	string zone ="rewardedVideo";

	// Use this for initialization
	void Start () {
		is_hit = false;
		is_complete = false;
		counter = 0f;
		zone = "rewardedVideo";
	}
	
	// Update is called once per frame
	void Update () {
	}
		 

	void OnCollisionEnter(Collision col)
	{
		// is_hit blocks further hits until boolisHit clears it 0.5 s later.
		if(col.gameObject.tag=="Blocker" & !is_hit){
			is_hit = true;
			hit_counter++;
			level_handelling.i_hit--;
			if (level_handelling.i_hit >= 0) {
				// Shows two digits, so 5 lives display as "05".
				GameObject.Find("lives_text").GetComponent<Text>().text = level_handelling.i_hit.ToString("00");
			}
			Invoke("boolisHit",0.5f);
			if (hit_counter == 3f) {
				// Dropping back to 2 means the next counted hit reaches 3 and opens the panel
				// again.
				hit_counter =2f;
				level_handelling.reward_type=1;
				playUI.isTime = false;

				video_pannel.SetActive(true);
				GameObject.Find ("reward_Text").GetComponent<Text> ().text = "Watch Video To Get Extra Hit" ;

				Time.timeScale = 0f;
				
			}
		}

	}



	public void boolisHit()
	{
		is_hit = false;
	}
	

	void OnTriggerEnter(Collider other)
	{
	}

	void OnTriggerStay(Collider other)
	{
	
				if (other.gameObject.name == "parking_point") {
						counter++;
						// For example, 75 calls give a fill of 0.5.
						GameObject.Find ("filled").GetComponent<Image> ().fillAmount = counter / 150f;


						if (counter >= 150f) {
								is_complete = true;
						GameObject.Find ("filled").GetComponent<Image> ().fillAmount = 0f;
								GameObject.FindGameObjectWithTag ("vehicle").GetComponent<Rigidbody> ().isKinematic = true;
								GameObject.Find ("RCCMainCamera").GetComponent<Camera> ().enabled = false;
								GameObject.Find ("CameraRotate").GetComponent<Camera> ().enabled = true;
								GameObject.Find ("CameraRotate").GetComponent<RotateAroundCamera> ().enabled = true;
						PlayerPrefs.SetInt ("TotalHit", level_handelling.i_hit);
						Invoke ("loadScene", 10f);
						
						}
				}
		}
	
	

		void OnTriggerExit(Collider other) {
		counter = 0f;
		GameObject.Find ("filled").GetComponent<Image> ().fillAmount = counter;
		}

	void loadScene()
	{
		Application.LoadLevel (3);
	}
	
}
