/*
 * Turns on the animator once the moving player reaches this object's slot, but not within 55 units
 * of the wall. Checks stop after ParticleCompleteEvent sets Complete.
 */
using UnityEngine;

public class ParticleCtrl : MonoBehaviour
{
    private Animator _Animator;

    private bool m_Complete = false;
    public int CurPosIndex = 0;

    public ParticleSystem Particle_System;

    void Start()
    {
        _Animator = this.transform.GetComponent<Animator>();
        _Animator.speed = 3.5f;
    }

    void Update()
    {
		if(GameGlobal.curPlayer.Role_State!=RoleState.Move)
            return;

        if (Complete)
            return;

        //设置显示
        Enable(GameGlobal.HeroPx);
    }
    
    public void Enable(float px)
    {
        if (Mathf.Abs(px - GameGlobal.WallPos.x) < 55)
        {
            return;
        }

        //移动单位为110,entioty为55
        int IndexOffset = Mathf.FloorToInt((px - GameGlobal.LimitPosL.x) / 110);
        if (IndexOffset >= CurPosIndex - 1&& !_Animator.enabled)
        {
            _Animator.enabled = true;
        }
    }

    public void ParticleCompleteEvent()
    {
        Complete = true;
    }

    public bool Complete
    {
        get { return m_Complete; }
        set { m_Complete = value; }
    }
}
