using UnityEngine;

/// <summary>
/// Once the Player has hit an Opponent, an impulse of (5,0,5) is added every frame from then on,
/// with no end.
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
