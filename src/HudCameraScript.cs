using UnityEngine;

public class HudCameraScript : MonoBehaviour {

	public GameObject steering;
	public GameObject objectiveBar;
	public GameObject levelComplete;
	
	// Set once the bus has reached the end.
	public bool endPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(endPosition)
		{
			levelComplete.SetActive(true);
		}
	}

	public void showObjectiveBar()
	{
		objectiveBar.SetActive(true);
	}
}
