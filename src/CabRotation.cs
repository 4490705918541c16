/*
 * While the left button is held and the cursor is on this object, this turns the cab about its
 * local y axis at 15 degrees per second in the negative direction, with no angle limit. The sound
 * plays during the turn and stops on release.
 */
using UnityEngine;

public class CabRotation : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	public GameObject cab;
	
	public Camera cmra;
	
	public GameObject ExcavatorSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		ray = cmra.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray,out hit))
				{
					if(Input.GetMouseButton(0) && hit.collider.gameObject == gameObject)
					{
							cab.transform.Rotate(new Vector3(0,-15 * Time.deltaTime,0));
                            ExcavatorSound.SetActive(true);
							
					}
				}
				if (Input.GetMouseButtonUp(0))
				{
                    ExcavatorSound.SetActive(false);
                }
	}
}
