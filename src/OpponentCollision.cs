using UnityEngine;

/// <summary>
/// When the Player hits an Opponent, an impulse of (5,0,5) is added once, on the next frame.
/// </summary>
public class OpponentCollision : MonoBehaviour {
    bool oppCollidedFlag;

    // Use this for initialization
    void Start () {
        oppCollidedFlag = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(oppCollidedFlag)
        {
            // Needs a Rigidbody on this object; one is not added here.
            transform.gameObject.GetComponent<Rigidbody>().AddForce(5, 0, 5, ForceMode.Impulse);
            oppCollidedFlag = false;
        }
	}
    void OnCollisionEnter(Collision collision)
    {
        if(gameObject.tag == "Player" && collision.gameObject.tag == "Opponent")
        {
            if (!oppCollidedFlag)
            {
                oppCollidedFlag = true;
                print("OpponentCollided");
            }
        }
    }
}
