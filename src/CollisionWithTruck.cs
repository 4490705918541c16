/*
 * When an object tagged Bricks Collider enters this trigger, this shows the HUD objective bar,
 * hides the collider object, reveals the end point, luggage and path, and stores 1 under
 * VehicleSwitch. On level 1 it also slides the third objective dialog in and later out.
 */
using UnityEngine;

public class CollisionWithTruck : MonoBehaviour {
	
	public GameObject hudCameraObj;
	
	[HideInInspector]
    public HudCameraScript hudScript;
	public GameObject collider;
	
	public GameObject endPoint;
    public GameObject Luggage;
    public GameObject path;
	public GameObject objectiveDialog3;
	// Use this for initialization
	void Start () 
	{
		
		// The HUD script is looked up by name at start, replacing any inspector value.
		hudCameraObj =GameObject.Find("Hud Camera");								
        hudScript = hudCameraObj.GetComponent<HudCameraScript>(); 
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (other.collider.tag=="Bricks Collider")
		{   Debug.Log("Bricks are Colliding");
			hudScript.showObjectiveBar();
			collider.SetActive(false);
			
			endPoint.SetActive(true);
            Luggage.SetActive(true);
            path.SetActive(true);

            PlayerPrefs.SetInt("VehicleSwitch", 1);
			
            if(PlayerPrefs.GetInt("Level") == 1)
             {
                 iTween.MoveTo(objectiveDialog3, iTween.Hash("x", 0f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 5f));
                // Both tweens are queued at once. Their 5 and 10 second delays leave the dialog at
                // x 0 for about 4 seconds after its 1-second entry before it moves to x -8.
                iTween.MoveTo(objectiveDialog3, iTween.Hash("x", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 10f));
    }
	}
	}
}
