/*
 * Once the player enters this trigger, and only if this object is tagged HideAndSeek, three
 * objects begin turning toward their own z angles. hitFlag is never cleared, so they keep easing
 * toward those angles every frame from then on.
 */
using UnityEngine;

public class HideAndSeek : MonoBehaviour
{
    [Header("Object References.")]
    public Transform object1;
    public Transform object2;
    public Transform object3;

    public float RotationSpeed = 2f;

    [Header("Individual Rotations.")]
    public float obj1RotZ;
    public float obj2RotZ;
    public float obj3RotZ;


    bool hitFlag;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (hitFlag)
        {
            var obj1Rot = Quaternion.Euler(0, 0, obj1RotZ);
            // Lerp with RotationSpeed times deltaTime closes a share of the remaining turn each
            // frame, about 3.3% at a speed of 2 and 60 fps, so the motion slows as it nears the
            // target.
            object1.transform.rotation = Quaternion.Lerp(object1.transform.rotation, obj1Rot, RotationSpeed * Time.deltaTime);

            var obj2Rot = Quaternion.Euler(0, 0, obj2RotZ);
            object2.transform.rotation = Quaternion.Lerp(object2.transform.rotation, obj2Rot, RotationSpeed * Time.deltaTime);

            var obj3Rot = Quaternion.Euler(0, 0, obj3RotZ);
            object3.transform.rotation = Quaternion.Lerp(object3.transform.rotation, obj3Rot, RotationSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && gameObject.tag == "HideAndSeek")
        {
            hitFlag = true;
        }
    }
}
