/*
 * Counts a checkpoint once, when an object tagged vehicle first enters its trigger, by playing the
 * checkpoint sound, adding one to arr_script.counter and hiding its mesh.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {
    bool is_chk;
	void Start () {
        is_chk = false;
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "vehicle" && is_chk == false)
        {
            GameObject.Find("checkpoint").GetComponent<AudioSource>().Play();

            arr_script.counter++;            
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            is_chk = true;
            Invoke("loadNext", 2f);
        }
    }
    void loadNext()
    {
    }

}
