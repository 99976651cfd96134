/*
 * When an Opponent enters this trigger and this object is tagged FlyDownTrigger, the opponent's
 * OppMoveDownLerp is switched on and given roadToLerp's y height as its target.
 */
using UnityEngine;

public class FlyDownTrigger : MonoBehaviour
{
    public Transform roadToLerp;
    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Opponent" && gameObject.tag == "FlyDownTrigger")
        {
            print("isTriggered");
            hit.gameObject.GetComponent<OppMoveDownLerp>().isTriggered = true;

            hit.gameObject.GetComponent<OppMoveDownLerp>().roadPosy = roadToLerp.transform.position.y;
        }
    }
}
