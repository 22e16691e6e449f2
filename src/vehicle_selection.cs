/*
 * Runs a vehicle and paint selection screen: arrow buttons step through three vehicle models,
 * colour buttons repaint the shown model and buy paid colours from a saved coin balance, and a
 * select button plays an ad and then loads the next scene. The state lives in PlayerPrefs:
 * VehicleSelection and VehicleColorSelected hold the current choice, TotalCoins holds the balance,
 * and one unlock flag per vehicle and paid colour marks each purchase. Start must run first, since
 * it resets the choice to vehicle 0 and colour 0 and draws that vehicle's lock overlays. Each
 * colour press goes through bus1_color_change into car1, car2 or car3, which either buy the
 * colour, refuse it or just allow selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;

public class vehicle_selection : MonoBehaviour {
	/// <summary>
	/// Paint materials indexed by colour number; all three vehicles share this one array.
	/// </summary>
	public Material[] veh_mat1;
	Material[] mats1;
	public GameObject vehicle1;
	Material[] mats2;
	public GameObject vehicle2;
	Material[] mats3;
	public GameObject vehicle3;
	/// <summary>
	/// Lock overlays for the five paid colours; colour n uses element n - 1, since colour 0 has no
	/// overlay.
	/// </summary>
	public GameObject[] clr_val;
	private int clr_selected;
	/// <summary>
	/// Index of the shown vehicle; it is static, so it outlives this object, but Start resets it to
	/// 0.
	/// </summary>
	public static int counter=0;
	public GameObject[] vehicles;
	public GameObject left;
	public GameObject right;
	public GameObject Unlock;
	public GameObject videoPannel;
	public GameObject loading;
	public GameObject not_enough_coin;
	public GameObject select_btn;
	public GameObject coin_bar;
	int i_totalCoins;
	/// <summary>
	/// Price of each paid colour, indexed by colour number minus one: colour 1 costs 1000 and
	/// colour 5 costs 10000.
	/// </summary>
	int[] coins_val=new int[]{1000,2500,4000,5000,10000};
	float speed=40;
	/// <summary>
	/// Number of vehicles the arrows can reach, so counter stays between 0 and totalVeh - 1.
	/// </summary>
	int totalVeh=3;
	// Use this for initialization
	void Start () {
		// Purchases take their price off the saved coins, which a rewarded video may have raised
		// since this read.
		i_totalCoins = PlayerPrefs.GetInt ("TotalCoins");
		// The interstitial is loaded here so that showAdd can fall back on it when no Unity Ads
		// video is ready.
		Admob.Instance().initAdmob(mainUI.banner,mainUI.inter);
		Admob.Instance().loadInterstitial();
		select_btn.SetActive (true);
		clr_selected=0;
		totalVeh=3;
		// At vehicle 0 there is nothing further back, so this arrow starts disabled.
		right.GetComponent<Button> ().interactable = false;
		counter = 0;
		// This is saved at once because bus1_color_change reads the vehicle index from
		// PlayerPrefs, not from counter.
		PlayerPrefs.SetInt("VehicleSelection",counter);
		PlayerPrefs.SetInt("VehicleColorSelected",0);
		// Only the first vehicle is shown at start, matching counter 0.
		for (int i = 0; i < vehicles.Length; i++) {
			if(i==0)
			vehicles [i].SetActive (true);
			else
			vehicles [i].SetActive (false);
		}
		vehicle1_clr ();
	}
	// Update is called once per frame
	void Update () {
	
	}
	//Vehicle Left Arrow
	public void press_left(){
		// Steps forward one vehicle; at the last vehicle the press changes nothing, but the arrow
		// states below are still refreshed.
		if (counter < totalVeh-1) {
			counter++;
			for (int i = 0; i < vehicles.Length; i++) {
				if (i == counter)
					vehicles [i].SetActive (true);
				else
					vehicles [i].SetActive (false);
			}
			// A refusal message left from the previous vehicle's colour no longer applies.
			not_enough_coin.SetActive(false);
			PlayerPrefs.SetInt("VehicleSelection",counter);
			// Redraws the lock overlays for the vehicle now shown; a forward step can never land
			// on vehicle 0, so it has no branch here.
			if(counter==1)
			vehicle2_clr();
			else if(counter==2)
			vehicle3_clr();
		} 
		// After a forward step the backward arrow is usable, and at index 2 (with totalVeh 3) the
		// forward arrow turns off.
		if (counter > 0) {
				right.GetComponent<Button> ().interactable = true;
			}
			if (counter >= totalVeh-1) {
				left.GetComponent<Button> ().interactable = false;
			}
	}
	//Vehicles Right Arrow
	public void press_right(){
		// Works like press_left in reverse; a backward step can never land on index 2, so that
		// vehicle needs no overlay branch.
		if (counter > 0) {
			counter--;
			for (int i = 0; i < vehicles.Length; i++) {
				if (i == counter)
					vehicles [i].SetActive (true);
				else
					vehicles [i].SetActive (false);
			}
			not_enough_coin.SetActive(false);
			PlayerPrefs.SetInt("VehicleSelection",counter);
			if(counter==0)
			vehicle1_clr();
			else if(counter==1)
			vehicle2_clr();
		} 
		// Leaving the last vehicle turns the forward arrow back on, and reaching index 0 turns
		// this arrow off.
		if (counter < totalVeh-1) {
			left.GetComponent<Button> ().interactable = true;
		}
		if (counter == 0) {
			right.GetComponent<Button> ().interactable = false;
		}
	}
	//Vehicle color change
	public void bus1_color_change(int colr_val){
		// Kept in a field because car1, car2 and car3 read the colour from here.
		clr_selected=colr_val;
		PlayerPrefs.SetInt("VehicleColorSelected",colr_val);
		// Renderer.materials gives back an array, so the changed slot only shows once the whole
		// array is assigned back.
		if(PlayerPrefs.GetInt("VehicleSelection")==0){
		mats1=vehicle1.GetComponent<Renderer>().materials;
		// On this model only slot 1 is repainted; the other slots keep their materials.
		mats1[1]=veh_mat1[colr_val];
		vehicle1.GetComponent<Renderer>().materials=mats1;
			// The paint is applied before car1 checks the lock, so a locked colour still shows on
			// the model while the select button is hidden.
			car1();
		}
		else if(PlayerPrefs.GetInt("VehicleSelection")==1){
			mats2=vehicle2.GetComponent<Renderer>().materials;
			// Vehicle 2 takes the paint on slot 10 alone.
			mats2[10]=veh_mat1[colr_val];
			vehicle2.GetComponent<Renderer>().materials=mats2;
			car2();
		}
		else if(PlayerPrefs.GetInt("VehicleSelection")==2){
			// Vehicle 3 gets the same material on each of the nine slots set below.
			mats3=vehicle3.GetComponent<Renderer>().materials;
			mats3[4]=veh_mat1[colr_val];
			mats3[5]=veh_mat1[colr_val];
			mats3[6]=veh_mat1[colr_val];
			mats3[7]=veh_mat1[colr_val];
			mats3[11]=veh_mat1[colr_val];
			mats3[14]=veh_mat1[colr_val];
			mats3[15]=veh_mat1[colr_val];
			mats3[18]=veh_mat1[colr_val];
			mats3[20]=veh_mat1[colr_val];
			vehicle3.GetComponent<Renderer>().materials=mats3;
			car3();
		}

	}
	/// <summary>
	/// Completes a purchase: it hides the colour's overlay, takes the price off the saved balance
	/// and shows the new total. Example: colour 3 with 5000 coins saved leaves 5000 - 4000 = 1000.
	/// </summary>
	void common_unlock(){
		select_btn.SetActive (true);
		not_enough_coin.SetActive (false);
		clr_val [clr_selected - 1].SetActive(false);
		// Reading the saved balance here, not i_totalCoins, counts any coins added since Start.
		i_totalCoins=PlayerPrefs.GetInt("TotalCoins") - coins_val[clr_selected - 1];
		PlayerPrefs.SetInt("TotalCoins",i_totalCoins);
		// The label is looked up by name on each call, so a Coin_text object with a Text component
		// must be in the scene.
		GameObject.Find ("Coin_text").GetComponent<Text> ().text=PlayerPrefs.GetInt("TotalCoins").ToString();
	}
	/// <summary>
	/// Used when the balance is short of the price; hiding the select button keeps the locked
	/// colour from being chosen.
	/// </summary>
	void common_lock(){
		select_btn.SetActive (false);
		not_enough_coin.SetActive (true);
	}
	//Cars- to add diffirent color link in one script
	void car1(){
		//to set show black color image only
		
		if (clr_selected == 0) {
			// Colour 0 has no price, so selection is always allowed.
			select_btn.SetActive (true);
			not_enough_coin.SetActive (false);
		}
		//to set show red color image only
		else if (clr_selected == 1) {
			// A key that was never saved reads as 0, so an unbought colour shows its overlay and
			// is bought at once if the balance covers the price; otherwise common_lock refuses it.
			// Example: colour 1 with 800 coins is refused, while with 1200 coins it is bought and
			// leaves 200.
			if (PlayerPrefs.GetInt ("Vehicle1Clr1Unlock") == 0){
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					common_unlock ();
					PlayerPrefs.SetInt ("Vehicle1Clr1Unlock", 1);
				}else
					common_lock ();
			} else {
				// The colour is already bought, so the overlay is hidden and the vehicle can be
				// selected with no second charge.
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 2) {
			if (PlayerPrefs.GetInt ("Vehicle1Clr2Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					common_unlock ();
					PlayerPrefs.SetInt ("Vehicle1Clr2Unlock", 1);
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show grey color image only
		else if (clr_selected == 3) {
			if (PlayerPrefs.GetInt ("Vehicle1Clr3Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					common_unlock ();
					PlayerPrefs.SetInt ("Vehicle1Clr3Unlock", 1);
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 4) {
			if (PlayerPrefs.GetInt ("Vehicle1Clr4Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]){ 
					// Here the flag is written before common_unlock, unlike colours 1 to 3; the
					// saved outcome is the same.
					PlayerPrefs.SetInt ("Vehicle1Clr4Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 5) {
			if (PlayerPrefs.GetInt ("Vehicle1Clr5Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]){
					PlayerPrefs.SetInt ("Vehicle1Clr5Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Same purchase flow as car1, keyed on the Vehicle2 unlock flags.
	/// </summary>
	void car2(){
		//to set show black color image only
		
		if (clr_selected == 0) {
			select_btn.SetActive (true);
			not_enough_coin.SetActive(false);
		}
		//to set show red color image only
		else if (clr_selected == 1) {
			// The flag is set before common_unlock in every branch here, and the result matches
			// car1.
			if (PlayerPrefs.GetInt ("Vehicle2Clr1Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle2Clr1Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 2) {
			if (PlayerPrefs.GetInt ("Vehicle2Clr2Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle2Clr2Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show grey color image only
		else if (clr_selected == 3) {
			if (PlayerPrefs.GetInt ("Vehicle2Clr3Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle2Clr3Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 4) {
			if (PlayerPrefs.GetInt ("Vehicle2Clr4Unlock") == 0){ 
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle2Clr4Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 5) {
			if (PlayerPrefs.GetInt ("Vehicle2Clr5Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle2Clr5Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Same purchase flow as car1, keyed on the Vehicle3 unlock flags.
	/// </summary>
	void car3(){
		//to set show black color image only
		if (clr_selected == 0) {
			select_btn.SetActive(true);
			not_enough_coin.SetActive(false);
		}
		//to set show red color image only
		else if (clr_selected == 1) {
			if (PlayerPrefs.GetInt ("Vehicle3Clr1Unlock") == 0){
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle3Clr1Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 2) {
			if (PlayerPrefs.GetInt ("Vehicle3Clr2Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle3Clr2Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show grey color image only
		else if (clr_selected == 3) {
			if (PlayerPrefs.GetInt ("Vehicle3Clr3Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle3Clr3Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 4) {
			if (PlayerPrefs.GetInt ("Vehicle3Clr4Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle3Clr4Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
		//to set show pink color image only
		else if (clr_selected == 5) {
			if (PlayerPrefs.GetInt ("Vehicle3Clr5Unlock") == 0) {
				clr_val [clr_selected - 1].SetActive (true);
				if(PlayerPrefs.GetInt("TotalCoins")>=coins_val[clr_selected - 1]) {
					PlayerPrefs.SetInt ("Vehicle3Clr5Unlock", 1);
					common_unlock ();
				}else
					common_lock ();
			} else {
				clr_val [clr_selected - 1].SetActive (false);
				select_btn.SetActive (true);
				not_enough_coin.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Handler for the select button: it shows the loading panel, hides the coin bar and every
	/// vehicle, then calls showAdd after 0.1 seconds.
	/// </summary>
	public void VehicleSelSelect()
	{
		loading.SetActive(true);
		coin_bar.SetActive(false);
		for (int i = 0; i < vehicles.Length; i++) {
			vehicles [i].SetActive (false);
		}
		Invoke("showAdd",0.1f);
	}
	
	//To set activation of color change image of vehicle 1
	void vehicle1_clr() {
		// Each overlay stays on while its colour's flag is 0, which also covers a key never saved,
		// and turns off once the colour is bought.
		if (PlayerPrefs.GetInt ("Vehicle1Clr1Unlock") == 0)
			clr_val [0].SetActive (true);
		else
			clr_val [0].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle1Clr2Unlock") == 0)
			clr_val [1].SetActive (true);
		else
			clr_val [1].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle1Clr3Unlock") == 0)
			clr_val [2].SetActive (true);
		else
			clr_val [2].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle1Clr4Unlock") == 0)
			clr_val [3].SetActive (true);
		else
			clr_val [3].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle1Clr5Unlock") == 0)
			clr_val [4].SetActive (true);
		else
			clr_val [4].SetActive (false);
	}
	//To set activation of color change image of vehicle 2
	void vehicle2_clr() {
		// Same overlay refresh as vehicle1_clr, read from the Vehicle2 flags.
		if (PlayerPrefs.GetInt ("Vehicle2Clr1Unlock") == 0)
			clr_val [0].SetActive (true);
		else
			clr_val [0].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle2Clr2Unlock") == 0)
			clr_val [1].SetActive (true);
		else
			clr_val [1].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle2Clr3Unlock") == 0)
			clr_val [2].SetActive (true);
		else
			clr_val [2].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle2Clr4Unlock") == 0)
			clr_val [3].SetActive (true);
		else
			clr_val [3].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle2Clr5Unlock") == 0)
			clr_val [4].SetActive (true);
		else
			clr_val [4].SetActive (false);
	}
	//To set activation of color change image of vehicle 3
	void vehicle3_clr(){
		// Same overlay refresh as vehicle1_clr, read from the Vehicle3 flags.
		if (PlayerPrefs.GetInt ("Vehicle3Clr1Unlock") == 0)
			clr_val [0].SetActive (true);
		else
			clr_val [0].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle3Clr2Unlock") == 0)
			clr_val [1].SetActive (true);
		else
			clr_val [1].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle3Clr3Unlock") == 0)
			clr_val [2].SetActive (true);
		else
			clr_val [2].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle3Clr4Unlock") == 0)
			clr_val [3].SetActive (true);
		else
			clr_val [3].SetActive (false);
		if (PlayerPrefs.GetInt ("Vehicle3Clr5Unlock") == 0)
			clr_val [4].SetActive (true);
		else
			clr_val [4].SetActive (false);
	}

	void showAdd() {
		// A Unity Ads video comes first, and the AdMob interstitial is tried only when no video is
		// ready; if neither is ready, no ad is shown and the flow goes on.
		if(Advertisement.IsReady())
		{
			Advertisement.Show("video");
		}
		else if(Admob.Instance().isInterstitialReady()) 
		{
			Admob.Instance().showInterstitial();    
		}
		// The selection canvas is found by name and hidden whether or not an ad played.
		GameObject.Find ("VehicleSelectionCan").GetComponent<Canvas> ().enabled = false;
		// The next scene loads 4 seconds later, whether or not the ad has finished.
		Invoke("loadNext",4);
	}

	void loadNext() {
		// Loads the scene at build index 2.
		Application.LoadLevel (2);
	}

public void unlock(){
}
public void no(){
	
}
}
