using UnityEngine;
using UnityEngine.UI;

public class SplashController : MonoBehaviour {

    public Button playButton;

	// Use this for initialization
	void Start () {
        // After ten seconds the main menu loads whether or not the player pressed play.
        Invoke("LoadSplash2",10f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayButtonFun()
    {
        // Loads by scene name, so the scene must be called exactly "Main Menu" in the build
        // settings.
        Application.LoadLevel("Main Menu");
    }
    void EnableButton()
    {
        playButton.gameObject.SetActive(true);
    }

    void LoadSplash2()
    {
        Application.LoadLevel("Main Menu");
    }
}
