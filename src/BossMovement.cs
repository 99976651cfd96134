/*
 * Moves the boss along world z while isStartMovement is true; BossFight and BossTrigger switch
 * that flag, and BossFight also overwrites speed. Each frame's step is (0.1 + speed) * deltaTime *
 * 100 / 1.66, so the speed of 4 set by BossFight gives about 247 units per second.
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
    public static BossMovement instance = null;

    [HideInInspector]
    public bool isStartMovement;
    [HideInInspector]
    public float currSpeed;
    [HideInInspector]
    public float speed;
    public float speedMultiplier = 0.5f;

    private float minVelocity;
    private float responseVelocityMax;
    private float actualCurrSpeed;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        currSpeed = 0f;
        speed = 0f;
        isStartMovement = false;

        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;

        speed = responseVelocityMax * speedMultiplier;

    }

    void Update()
    {
        if (isStartMovement)
        {
            actualCurrSpeed = minVelocity + speed;

            currSpeed = actualCurrSpeed * Time.deltaTime * 100.0f / 1.66f;
            moveOpponents();
        }
    }

    void moveOpponents()
    {
        gameObject.transform.position = new Vector3
            (transform.position.x, transform.position.y,
            transform.position.z + currSpeed);
    }
}
