/*
 * Trigger zone that changes the physics of the first opponent to enter it. A zone tagged
 * AddRigidbody gives the opponent a Rigidbody if it has none and freezes its height and rotation,
 * while a zone tagged RemoveRigidbody destroys the opponent's Rigidbody. A single triggerRgFlag is
 * shared by both branches, so each zone acts only on the first opponent that enters.
 */
using UnityEngine;

public class OpponentRigidbody : MonoBehaviour
{
    bool triggerRgFlag;
    float oppYPos;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Opponent" && gameObject.tag == "AddRigidbody")
        {
            if (!triggerRgFlag)
            {
                triggerRgFlag = true;

                oppYPos = hit.gameObject.transform.position.y;
                // A component is added only when missing, so the GetComponent call below finds the
                // one Rigidbody.
                if (!(hit.gameObject.transform.GetComponent<Rigidbody>()))
                {
                    hit.gameObject.AddComponent<Rigidbody>();
                }
                Rigidbody rb = hit.gameObject.GetComponent<Rigidbody>();
                // Both the height and the rotation stay frozen.
                rb.constraints = RigidbodyConstraints.FreezePositionY;
                // The |= keeps the position freeze set on the line above while adding the rotation
                // freezes.
                rb.constraints |= RigidbodyConstraints.FreezeRotation;
            }
        }
        if (hit.gameObject.tag == "Opponent" && gameObject.tag == "RemoveRigidbody")
        {
            if (!triggerRgFlag)
            {
                triggerRgFlag = true;
                if ((hit.gameObject.transform.GetComponent<Rigidbody>()))
                {
                    // Destroy removes the component at the end of the current frame, not
                    // immediately.
                    Destroy(hit.gameObject.transform.GetComponent<Rigidbody>());
                }
            }
        }
    }
}
