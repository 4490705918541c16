using UnityEngine;

public class Destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update (){
        // Runs every frame, so any object named "Mark" that appears later is removed too.
        Destroy(GameObject.Find("Mark"));
	}
}
