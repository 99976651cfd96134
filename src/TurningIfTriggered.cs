/*
 * Hands turn settings to the BossMoveLeftRight singleton when a Player-tagged collider enters this
 * trigger, but only if this object is tagged BossSideCollider. It saves the current speed
 * multiplier, then writes the turn speed, side and forward amounts, end time and one direction,
 * and marks the turn as started.
 */
using UnityEngine;
using UnityEngine.UI;
public class TurningIfTriggered : MonoBehaviour
{
    public static TurningIfTriggered instance;

    /// <summary>
    /// Cleared in Start and set on the first qualifying entry, and nothing here clears it again, so
    /// each instance applies its turn once.
    /// </summary>
    private bool turnMovementFlag;
    [HideInInspector]
    public bool isTurnColliderFlag;

    [HideInInspector]
    public float oldSpeedMultiplier;

    public bool goLeft;

    public bool goRight;

    public float turnSpeed = 0.5f;

    public float moveSideSpeed = 0.5f;

    public float moveForwardSpeed = 3.5f;

    public float EndTime = 1.5f;//在z轴偏移前时间停滞多久，直到到达头顶
    void Awake()
    {
        instance = this;
    }
    void Start()
    {        
        turnMovementFlag = false;   
    }
    void Update()
    {
        
    }
   
    void OnTriggerEnter(Collider hit)//进入Boss头顶区域
    {
        if (hit.gameObject.tag == "Player" && turnMovementFlag == false && gameObject.tag== "BossSideCollider")
        {

            turnMovementFlag = true;
            
            // Saved before being overwritten, so the earlier multiplier stays available after the
            // turn.
            oldSpeedMultiplier = BossMoveLeftRight.instance.speedMultiplier;

            BossMoveLeftRight.instance.speedMultiplier = turnSpeed;//设置玩家转弯速度

            BossMoveLeftRight.instance.isStartMovement = true;

            BossMoveLeftRight.instance.moveX = moveSideSpeed;
            BossMoveLeftRight.instance.moveZ = moveForwardSpeed;

            BossMoveLeftRight.instance.EndTimeXPos = EndTime;
            
            isTurnColliderFlag = true;

            // goRight is never read here, so the turn goes right whenever goLeft is false.
            if (goLeft)
            {
                BossMoveLeftRight.instance.GoLeft = true;
                BossMoveLeftRight.instance.GoRight = false;
            }
            else
            {
                BossMoveLeftRight.instance.GoLeft = false;
                BossMoveLeftRight.instance.GoRight = true;
            }

            BossMoveLeftRight.instance.isTurnColliderEnabled = true;

            print("turningMoveFlag");
        }        
    }
}
