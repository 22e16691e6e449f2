/*
 * While a "vehicle"-tagged object stays in this trigger and level_handelling.checkpoint equals
 * arr_script.counter, the "filled" bar fills toward 150. At 150 the truck is frozen, a sound plays
 * and scene 2 loads after 3 s. Leaving the trigger empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class truck_stay : MonoBehaviour {

	float counter;
	bool is_chk;
	public static bool is_complete = false;
	// Use this for initialization
	void Start () {
		is_complete = false;
		is_chk = false;
		counter = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnTriggerEnter(Collider other)
	{
		print ("enter");
	}

	void OnTriggerStay(Collider other)
	{
		if ((other.gameObject.tag == "vehicle")&&(level_handelling.checkpoint  == arr_script.counter)) {
			counter++;
			GameObject.Find ("filled").GetComponent<Image> ().fillAmount = counter / 150f;
			
				// Completion runs only on the call where counter reaches exactly 150; later calls
				// push it higher without running it again.
				if(counter == 150f)
				{
					is_complete =true;
					GameObject.Find("FF_ARMY TRUCK").GetComponent<Rigidbody>().isKinematic = true;
					GameObject.Find("congratesSound").GetComponent<AudioSource>().Play();
					Invoke("loadScene", 3f);
				}
			}
	}

	void OnTriggerExit(Collider other) 
	{
		counter = 0f;
		GameObject.Find ("filled").GetComponent<Image> ().fillAmount = counter;
	}

	void loadScene()
	{
		Application.LoadLevel (2);
	}

}
