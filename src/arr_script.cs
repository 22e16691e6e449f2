using UnityEngine;

public class arr_script : MonoBehaviour {
    public static int counter=0;
    Transform target;
    int i_lev;
	// Use this for initialization
	void Start () {
        // counter is static and shared by every checkpoint, so it must be reset whenever this
        // scene starts.
        counter = 0;
        i_lev = PlayerPrefs.GetInt("SelectLevel");
    }
	
	// Update is called once per frame
	void Update () {
        // Looked up by name every frame, so a parking_icon object must exist in the scene.
        target = GameObject.Find("parking_icon").transform;
        transform.LookAt(target);
	}
}
