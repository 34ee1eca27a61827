/*
 * Moves its object's local position in a straight line from StartPos to TargetPos over DeltaTime
 * seconds of fixed updates, holds it at the target, and destroys the object at the end if
 * IsDestroy is set.
 */
using UnityEngine;

public class TweenPos : MonoBehaviour {

    public Vector3 StartPos = new Vector3();

    /// <summary>
    /// 目标Pos
    /// </summary>
    public Vector3 TargetPos = new Vector3();

    /// <summary>
    /// 运动时间
    /// </summary>
    public float DeltaTime = 1.0f;
    /// <summary>
    /// Seconds elapsed so far; the movement stops for good once this reaches DeltaTime.
    /// </summary>
    private float time;

    /// <summary>
    /// 完成后在销毁吗？
    /// </summary>
    public bool IsDestroy;

    void Start()
    {
        // A StartPos whose x is zero is treated as unset and replaced by the current local
        // position, so a real start point with x = 0 is also replaced.
        StartPos = (StartPos.x == 0.0f) ? transform.localPosition : StartPos;
    }
    void FixedUpdate()
    {
        if (time < DeltaTime)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed time step; with DeltaTime 1 and
            // a step of 0.02, the move takes 50 steps.
            time += Time.deltaTime;
            if (time >= DeltaTime)
            {
                // Clamping makes the last Lerp fraction exactly 1, so the object lands on
                // TargetPos. Destroy takes effect after the frame, so this final position is still
                // set.
                time = DeltaTime;
                if (IsDestroy)
                {
                    GameObject.Destroy(transform.gameObject);  
                }
            }
            transform.localPosition = Vector3.Lerp(StartPos, TargetPos, time / DeltaTime);

        }
    }

}
