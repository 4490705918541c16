/*
 * While the left mouse button is held and the cursor is over this object, this lowers the boom,
 * dipper and bucket a little each frame. Each part turns about its local x axis at a fixed number
 * of degrees per second and moves only while its x angle is outside a blocked band. A snap step
 * then holds it just inside its lower limit. The sound object switches on while the boom moves and
 * off when the button is released.
 */
using UnityEngine;

public class BoomRotation : MonoBehaviour {
	
	public Camera cmra;
	public GameObject ExcavatorSound;
	
	public GameObject Boom;
	public GameObject dipper;
	public GameObject bucket;
	
	private RaycastHit hit;
	private Ray ray;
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
                        // Unity reports x in the 0 to 360 range, so lowering past 0 wraps to 359,
                        // and the boom keeps moving until the angle reaches 340.
                        if (Boom.transform.localEulerAngles.x < 30 || Boom.transform.localEulerAngles.x > 340)
						{
							Boom.transform.Rotate(new Vector3(-15 * Time.deltaTime, 0, 0));
                            ExcavatorSound.SetActive(true);
                        }
                        if (Boom.transform.localEulerAngles.x >= 337.00F)
                        {
                            if (Boom.transform.localEulerAngles.x <= 343.00F)
                            {
                                // Example: 341 minus 15 × 0.02 gives 340.7, which falls in the 337
                                // to 343 band and is reset to 341, so the boom holds there. This
                                // assignment also zeroes y and z.
                                Boom.transform.localEulerAngles = new Vector3(341, 0, 0);
                            }
                        }
                        
						if(bucket.transform.localEulerAngles.x < 70 || bucket.transform.localEulerAngles.x > 300)
						{
							bucket.transform.Rotate(-25*Time.deltaTime, 0, 0);	
						}
                        if (bucket.transform.localEulerAngles.x >= 297.00F)
                        {
                            if (bucket.transform.localEulerAngles.x <= 303.00F)
                            {
                                bucket.transform.localEulerAngles = new Vector3(301, 0, 0);
                            }
                        }
                        if (dipper.transform.localEulerAngles.x < 30 || dipper.transform.localEulerAngles.x > 290)
                        {
                            dipper.transform.Rotate(new Vector3(-15 * Time.deltaTime, 0, 0));
                        }
                        if (dipper.transform.localEulerAngles.x >= 287.00F)
                        {
                            if (dipper.transform.localEulerAngles.x <= 293.00F)
                            {
                                dipper.transform.localEulerAngles = new Vector3(291, 0, 0);
                            }
                        }
					}
				}
				// This check sits outside the raycast so the sound stops even after the cursor has
				// left the object.
				if (Input.GetMouseButtonUp(0)) 
				{
                    
                    ExcavatorSound.SetActive(false);
                }
	}
}
