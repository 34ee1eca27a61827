using UnityEngine;
using System.Collections.Generic;
using static Config;

/// <summary>
/// Plays the clips in Tweens one after another. StartTween advances index before reading it, so
/// index starts before the first clip.
/// </summary>
public class TweenScl : MonoBehaviour {

    //存放动画的数组
    public List<Tween> Tweens = new List<Tween>();

    //存放当前播放动画标识
    private int index = -1;

    //存放当前动画播放总时间
    private float deltaTime = 0.0f;

    //存放当前动画计时
    private float time = 0.0f;

    /// <summary>
    /// 生成后唤醒
    /// </summary>
    public bool IsAwake = true;
    /// <summary>
    /// 完成后在销毁吗？
    /// </summary>
    public bool IsDestroy = false;

	void Start () 
    {
        if (!IsAwake)
        {
            return;
        }
        if (Tweens.Count == 0)
        {
            return;
        }
        StartTween();
	}
	void Update () 
    {
        if (time < deltaTime)
        {
            time += Time.deltaTime;
            if (time >= deltaTime)
            {
                time = deltaTime;
                // When a clip finishes, StartTween switches to the next clip and resets time to 0,
                // so this frame's lerp shows the new clip's StartScale. On the last clip nothing
                // changes and the lerp ends on TargetScale.
                StartTween();
            }
            transform.localScale = Vector3.Lerp(Tweens[index].StartScale, Tweens[index].TargetScale, time / deltaTime);

        }
	}

    public void StartTween()
    {
        // The last clip is done, so the sequence stops here and optionally destroys the object.
        if (index == Tweens.Count - 1)
        {
            if (IsDestroy)
            {
                GameObject.Destroy(transform.gameObject);
            }
            return;
        }
        index++;

        this.deltaTime = Tweens[index].DeltaTime;

        this.time = 0.0f;
    }
    /// <summary>
    /// 重置动画为第一个动画
    /// </summary>
    public void Reset()
    {
        index = -1;
        StartTween();
    }

    public void AddClip(Tween tween)
    { 
        Tweens.Add(tween);
        // This resumes playback that had stopped at the old last clip. Example: with 3 clips and
        // index 2 finished, adding a fourth clip gives Count 4 and plays index 3.
        if (index == Tweens.Count-2 && time >= deltaTime)
        {
            StartTween();
        }
    }

   
}
