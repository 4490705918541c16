/*
 * While the left mouse button is held and the cursor is over this object, this raises the bucket,
 * boom and dipper each frame by turning them about local x at positive rates, the reverse of the
 * lowering handler. Each part stops near an upper limit, where a snap step sets its angle one
 * degree below that limit. The sound object switches on with the bucket's movement and off on
 * release.
 */
using UnityEngine;

public class BucketRotation : MonoBehaviour {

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
                        if (bucket.transform.localEulerAngles.x < 70 || bucket.transform.localEulerAngles.x > 300)
						{
							ExcavatorSound.SetActive(true);
							bucket.transform.Rotate(25*Time.deltaTime, 0, 0);
							
						}
                        if (bucket.transform.localEulerAngles.x >= 70.00F)
                        {
                            if (bucket.transform.localEulerAngles.x <= 73.00F)
                            {
                                // Example: at 69.9, adding 25 × 0.02 gives 70.4, which falls in
                                // the 70 to 73 band and is set back to 69, so the bucket hovers
                                // just under 70. This assignment also zeroes y and z.
                                bucket.transform.localEulerAngles = new Vector3(69, 0, 0);
                            }
                        }
						if(Boom.transform.localEulerAngles.x < 30 || Boom.transform.localEulerAngles.x > 340)
						{
							Boom.transform.Rotate(new Vector3(15 * Time.deltaTime, 0, 0));
						}
                        // The boom and dipper share the limit of 30, and each snaps back to 29.
                        if (Boom.transform.localEulerAngles.x >= 30.00F)
                        {
                            if (Boom.transform.localEulerAngles.x <= 33.00F)
                            {
                                Boom.transform.localEulerAngles = new Vector3(29,0, 0);
                            }
                        }
						
                        if (dipper.transform.localEulerAngles.x < 30 || dipper.transform.localEulerAngles.x > 290)
						{
                            dipper.transform.Rotate(new Vector3(15 * Time.deltaTime, 0, 0));
						}
                        if (dipper.transform.localEulerAngles.x >= 30.00F)
                        {
                            if (dipper.transform.localEulerAngles.x <= 33.00F)
                            {
                                dipper.transform.localEulerAngles = new Vector3(29, 0, 0);
                            }
                        }
                    }
				}
				if (Input.GetMouseButtonUp(0))
				{
                    ExcavatorSound.SetActive(false);
                }
}
}
