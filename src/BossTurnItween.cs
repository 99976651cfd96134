/*
 * When the scene starts, sends this object along the path transforms with iTween, turning it to
 * face along the path, and draws that path in the editor.
 */
using UnityEngine;

public class BossTurnItween : MonoBehaviour
{
    public Transform[] path;
    public float time;
    public float delay;
    public iTween.EaseType easeType;
    public iTween.LoopType loopType;

    void Start()
    {
        // The oncomplete entry makes iTween call complete by name when the path ends.
        iTween.MoveTo(gameObject,
            iTween.Hash(
                "path", path,
                "time", time,
                "orienttopath", true,
                "looktime", 0.6,
                "delay", delay,
                "easetype", easeType,
                "oncomplete", "complete"));

        // RotateBy amounts are fractions of a full turn, so -0.15 tilts z by -54 degrees after a
        // 0.5 s delay.
        iTween.RotateBy(gameObject, iTween.Hash("z", -0.15f, "easeType", iTween.EaseType.easeInCirc,
            "loopType", iTween.LoopType.none, "delay", 0.5));
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(path);
    }

    void Update()
    {
    }

    void complete()
    {
        iTween.RotateBy(gameObject, iTween.Hash("z", 0f, "easeType", iTween.EaseType.easeInCirc,
            "loopType", iTween.LoopType.none, "delay", 0.4));
    }
}
