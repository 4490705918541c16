using UnityEngine;
using UnityEngine.UI;

public class CollisionWithBrick : MonoBehaviour {

    /* This variable is used to count when the number of bricks in the trigger = number of rocks that has to be removed */
    public int count;
    public int rocksCount;
    public GameObject[] rocks;
    public GameObject road;
    public bool isRoadActive;

    // Use this for initialization
    void Start () {
        // Stays hidden until count reaches rocksCount.
        road.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.collider.tag=="Bricks Collider")
        {
            // Counted before the scale check, so bricks with scale.z <= 0 still count.
            count++;
            /* A brick with scale.Z > 0 that enters the trigger loses its collider and is resized */
            if (other.gameObject.transform.localScale.z > 0)
            {
                other.gameObject.GetComponent<BoxCollider>().enabled = false;               
                other.gameObject.transform.localScale = new Vector3(40,20,1);                
            }

            // Uses >=, so each brick past the threshold repeats this; with rocksCount 3, the third
            // and fourth bricks both run it.
            if (count >= rocksCount)
            {
                for (int i = 0; i < rocks.Length; i++)
                {
                    rocks[i].SetActive(false);
                }
                road.SetActive(true);
                isRoadActive = true;
            }                 
                      
        }     
        
    }

}
