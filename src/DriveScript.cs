/*
 * Drives a Unity vehicle whose wheels array mixes WheelCollider transforms and visual wheel
 * meshes. Start must run first: it fetches the HUD script, the CollisionWithBrick component on the
 * same object, and the control mode from PlayerPrefs. Each frame Update reads keyboard axes in the
 * Windows editor or accelerometer tilt on Android. It then writes steer angle to colliders 0 and
 * 1, motor torque to 2 and 3, and brake torque to all four, and turns meshes 4 to 9 to match. A
 * downward raycast flags the HUD when the vehicle is over an EndPoint-tagged object.
 */
using UnityEngine;
using System.Collections;

public class DriveScript : MonoBehaviour {
	
	//Car Module
	public Transform[] wheels;
	
	public float power =0.0f;
	public float brake = 0.0f;
	public float steer = 0.0f;
	
	/// <summary>
	/// Set from collider 2's rpm each frame, so the topSpeed and reverseSpeed limits are measured
	/// in wheel rpm.
	/// </summary>
	public float busSpeed;
	
	public bool raceOn;
	public float accelerator;
	//Methods
	public void applyBreak(){
		// Brake torque scales with body mass: a 2000 kg rigidbody gives 100.
		brake = rigidbody.mass * 0.05f;
	}
	public void releaseBreak(){
		brake = 0;
	}
	
	public Vector3 centerOfMass;
	
	public float enginePower = 30.0f;
	/// <summary>
	/// Multiplies only the accelerator-driven power; the editor keyboard path ignores it.
	/// </summary>
	public float engineStart = 1;
	public float maxSteer = 25.0f;
	public float divider = 10.0f;

	private RaycastHit hit;
	private Ray myRay;
	
	public GameObject hudCameraObj;
	public HudCameraScript hudScript;
	/// <summary>
	/// Rpm limits: above 50 or below -25, drive torque is cut.
	/// </summary>
	private float topSpeed = 50.0f;
	private float reverseSpeed=-25.0f;
	public GameObject endPosition;
	public GameObject arrow;
	RuntimePlatform Platform; 
	GameObject gameplay;

	GameObject rocksHolder;
	CollisionWithBrick rocksScritObj;
	bool roadShown;

	//Start Function
	void Start () {


        StartCoroutine("waitfun");
		rocksHolder = GameObject.FindWithTag("RockHolder");
		Platform = Application.platform;
		rocksScritObj = gameObject.GetComponent<CollisionWithBrick>();
		hudCameraObj = GameObject.Find ("Hud Camera");
		hudScript = hudCameraObj.GetComponent<HudCameraScript>();	

		tiltControls();

	}

    private bool isTilt;
    private void tiltControls()
    {
        // If the stored string is neither value, isTilt stays false and the steering widget keeps
        // its scene state.
        if (PlayerPrefs.GetString("Controls")=="tilt")
        {
            isTilt = true;
            Debug.Log("Tilt");
            hudScript.steering.SetActive(false);
        }
        if (PlayerPrefs.GetString("Controls") == "steering")
        {
            isTilt = false;
            Debug.Log("Tilt");
            hudScript.steering.SetActive(true);
        }
    }

	void Update(){

        // roadShown latches so the end marker and arrow are enabled only on the first frame the
        // road is active.
        if (rocksScritObj.isRoadActive && !roadShown)
        {
            roadShown = true;
            endPosition.SetActive(true);
            arrow.SetActive(true);
        }
		
		rigidbody.centerOfMass = centerOfMass;
		
		Vector3 up = transform.TransformDirection (Vector3.up);
		
		// Casts 300 units along the body's local down axis, so the ray follows the vehicle's tilt.
		if (Physics.Raycast (transform.position, -up, out hit, 300)) {
			Debug.DrawLine( transform.position, hit.point, Color.red);

			if(hit.collider.gameObject.tag == "EndPoint"){
				hudScript.endPosition=true;
			}
	}
		
		
	//Controls
		
		power = accelerator * enginePower * engineStart;
		
		// Keyboard axes replace the power computed above; brake holds only while space is down.
		if(Platform == RuntimePlatform.WindowsEditor){ 
			power = Input.GetAxis("Vertical") * enginePower;
			steer = Input.GetAxis("Horizontal") * maxSteer;
			
			if (Input.GetKey ("space")){
				applyBreak();
			}
			else{	releaseBreak(); }
		}
		
		// On Android without tilt, steer is not written here and keeps its last value.
		if(Application.platform == RuntimePlatform.Android && isTilt)
		{
			power = accelerator * enginePower * engineStart;
			steer = Input.acceleration.x*maxSteer;
		}
		
		
		//applies steering
		GetCollider (0).steerAngle = steer;
		GetCollider (1).steerAngle = steer;
		// Setting localRotation outright, rather than rotating, keeps the front meshes from
		// accumulating angle.
		getWheel(8).transform.localRotation = Quaternion.Euler(0, steer, 0);
		getWheel(9).transform.localRotation = Quaternion.Euler(0, steer, 0);
		
		//applies torque to wheels if not applying brakes
		if (brake > 0) {
			
			GetCollider(0).brakeTorque = brake;
			GetCollider(1).brakeTorque = brake;
			GetCollider(2).brakeTorque = brake;
			GetCollider(3).brakeTorque = brake;
			GetCollider (2).motorTorque = 0;
			GetCollider (3).motorTorque = 0;
		}
		else {
			GetCollider(0).brakeTorque = 0;
			GetCollider(1).brakeTorque = 0;
			GetCollider(2).brakeTorque = 0;
			GetCollider(3).brakeTorque = 0;
			GetCollider (2).motorTorque = power;
			GetCollider (3).motorTorque = power;
		}
		
		// Runs after the brake/drive branch and overrides it; with no brake held, brake is 0, so
		// busSpeed 60 gives zero motor and zero brake torque, leaving the bus to coast.
		if (busSpeed > topSpeed) {
			GetCollider (0).brakeTorque = brake;
			GetCollider(1).brakeTorque = brake;
			GetCollider(2).brakeTorque = brake;
			GetCollider(3).brakeTorque = brake;
			GetCollider (2).motorTorque = 0;
			GetCollider (3).motorTorque = 0;
		}
		
		if(reverseSpeed > busSpeed){
			GetCollider (0).brakeTorque = brake;
			GetCollider(1).brakeTorque = brake;
			GetCollider(2).brakeTorque = brake;
			GetCollider(3).brakeTorque = brake;
			GetCollider (2).motorTorque = 0;
			GetCollider (3).motorTorque = 0;
		}
		
		// rpm times 6 is degrees per second (360/60); times deltaTime gives this frame's degrees.
		PlayerPrefs.SetFloat("Rotatespeed",(GetCollider(3).rpm * 6 * Time.deltaTime));
		// Read after torques are set, so the limit checks above use the previous frame's rpm.
		busSpeed = GetCollider(2).rpm; 
		
		//Rotates wheels
		getWheel(4).transform.Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0 , 0);
		// All four meshes spin at collider 2's rate.
		getWheel(5).transform.Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0 , 0);
		getWheel(6).transform.Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0 , 0);
		getWheel(7).transform.Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0 , 0);

	}

    IEnumerator waitfun()
    {
        // The audio source is enabled one second after Start.
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<AudioSource>().enabled = true;
        StopCoroutine("waitfun");
    }
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Hardle")
		{
			Handheld.Vibrate();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "DisableArrow")
		{
			arrow.SetActive(false);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
	}
	
	/// <summary>
	/// wheels needs at least ten entries: 0 to 3 carry WheelColliders, 4 to 9 are meshes.
	/// </summary>
	GameObject getWheel(int n){
		
		return wheels[n].gameObject;
	}
	
	WheelCollider GetCollider (int n) {
		return wheels[n].GetComponent<WheelCollider>();
	}
	
    /// <summary>
    /// Levels 2, 5 and 8 set the HUD end flag; levels 3, 6 and 9 enable the second child of
    /// Parkings.
    /// </summary>
    private void CheckLevels()
    {
        if (PlayerPrefs.GetInt("Level") == 2)
        {
            hudScript.endPosition = true;
        }

        if (PlayerPrefs.GetInt("Level") == 3)
        {
            GameObject.Find("Parkings").transform.GetChild(1).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Level") == 5)
        {
           
            hudScript.endPosition = true;
        }
        if (PlayerPrefs.GetInt("Level") == 6)
        {
            GameObject.Find("Parkings").transform.GetChild(1).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            hudScript.endPosition = true;
        }
        if (PlayerPrefs.GetInt("Level") == 9)
        {
            GameObject.Find("Parkings").transform.GetChild(1).gameObject.SetActive(true);
        }
       
    }
}
