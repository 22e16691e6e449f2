using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class SplashScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 from an earlier scene would stall
        // the wait forever.
        Time.timeScale = 1;
        StartCoroutine(LoadMainMenu());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadMainMenu()
    {
        yield return new WaitForSeconds(3f);
        // Loads whichever scene follows this one in build order.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
