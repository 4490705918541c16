using UnityEngine;

public class DestroyTimerController : MonoBehaviour {

	private float timer;
	public float destroyAfter = 15f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		// Counted from object start, so the default 15 removes it after fifteen seconds of play
		// time.
		if(destroyAfter<=timer)
		{
			Destroy(this.gameObject);
		}
	}
}
