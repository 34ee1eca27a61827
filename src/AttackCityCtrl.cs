/*
 * Switches an attack-city marker between its own sprite, a looping Animator and a static clone
 * object (TempObj), depending on the current player's state. Start reads the unlock flag and
 * countdown from the player's AttackCitys, caches components, turns the Animator off and hides the
 * clone. Each frame, a locked city does nothing. During road movement in the main area both images
 * fade out; elsewhere the sprite is restored and, while moving, hidden behind the clone. In Attack
 * state D_t counts down, and when it expires, AnimaComplete = false starts the animation.
 */
using UnityEngine;
using static Config;

public class AttackCityCtrl : MonoBehaviour
{
    //索引
    public AttackCity Attack_City = new AttackCity();

    private SpriteRenderer Sprite_Renderer;
    private Animator _Animator;

    //时间设置
    public float AnimaTime = 1;  //动画播放时间
    private float AnimaSpeed = 1; //动画速度
    private float AnimaPerfectT; //动画完美时长


    //倒计时
    public float D_t;
    public float DeltaTime;


    //解锁
    private bool m_UnLock;

    bool m_AnimaComplete;

    //临时对象(克隆)
    float alpha = 1;
    public GameObject TempObj;


    // Use this for initialization
    void Start()
    {
        //读取倒计时时间
        Load();

        Sprite_Renderer = transform.GetComponent<SpriteRenderer>();
        _Animator = transform.GetComponent<Animator>();
        // The Animator stays off until AnimaComplete is set false, so the marker is static at
        // start.
        _Animator.enabled = false;

        //计算出动画完美时间
        AnimaPerfectT = AnimaTime / AnimaSpeed;

        // AnimaTime is replaced by the speed-adjusted length; with AnimaSpeed fixed at 1 it is
        // unchanged (1 / 1 = 1).
        AnimaTime = AnimaPerfectT;

        //隐藏克隆对象
        TempObj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!UnLock) //不可解锁
        {
            return;
        }

        //设置隐藏显示

        if (GameGlobal.curPlayer.Move_State == MoveState.TexMove && GameGlobal.curPlayer.SubCityID == 0)//路面移动阶段 因为攻城状态和路面移动阶段差不比较多 所以变透明
        {
            if (alpha > 0f)
            {
                // Alpha drops by the frame time, so a full fade from 1 takes about one second;
                // once it reaches 0 this branch stops writing colours.
                alpha -= Time.deltaTime;
                if (_Animator.enabled)
                {
                    _Animator.enabled = false;
                }

                if (alpha <= 0)
                {
                    alpha = 0;
                }

                Sprite_Renderer.color = new Color(1, 1, 1, alpha);
                TempObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            }
        }
        else //小地图阶段
        {
            if (alpha != 1)
            {
                // Alpha is reset to 1 only once on leaving the road phase, so a transparent colour
                // set later below or by AnimaComplete is not overwritten every frame.
                alpha = 1;
                Sprite_Renderer.color = new Color(1, 1, 1, alpha);
            }

            //改变动画播放的条件
            if (GameGlobal.curPlayer.Role_State == RoleState.Move)
            {
                // While moving, the clone is shown fully opaque and the sprite is made
                // transparent, so only the clone is visible.
                TempObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                TempObj.SetActive(true);

                //如果当前该城市被激活
                if (transform.gameObject.activeInHierarchy)
                {
                    if (Sprite_Renderer.color.a != 0)
                    {
                        Sprite_Renderer.color = new Color(1, 1, 1, 0);
                    }
                }
            }

        }

        //===================================================================
        if (GameGlobal.curPlayer.Role_State != RoleState.Attack) //不是攻城状态.
        {
            return;
        }

        //改变可见度
        if (Sprite_Renderer.color.a == 0 && !TempObj.activeInHierarchy)
        {
            // If the sprite is hidden but the clone is inactive, the clone is brought back so the
            // marker does not vanish in Attack state.
            TempObj.SetActive(true);
        }

        if (_Animator.enabled)//动画播放的时候
        {
            // The countdown pauses while the animation runs, so the next trigger is measured from
            // when the Animator is turned off again.
            return;
        }

        if (D_t > 0)
        {
            // Example: with DeltaTime 5, D_t falls from 5 to 0 over five seconds, is refilled to
            // 5, and the animation starts. A D_t of 0 or less never counts, so a DeltaTime of 0
            // never triggers.
            D_t -= Time.deltaTime;
            if (D_t <= 0)
            {
                D_t = DeltaTime;

                AnimaComplete = false;


            }
        }

    }

    //加载解锁状态和倒计时
    public void Load()
    {
        for (int i = 0; i < GameGlobal.curPlayer.AttackCitys.Count; i++)
        {
            // Scanning stops at the first matching ID with UnLock true; each non-matching entry
            // sets it false, and an empty list leaves UnLock unchanged.
            if (GameGlobal.curPlayer.AttackCitys[i].ID == Attack_City.ID)
            {
                UnLock = true;      //开启解锁权限

                ChangeDeltaTime(GameGlobal.curPlayer.AttackCitys[i].DeltaTime);//改变倒计时
                break;
            }
            else
            {
                UnLock = false;      //关闭解锁权限
            }
        }
    }

    public void ChangeDeltaTime(float t)
    {
        // Sets both the running counter and its refill value, so a new interval takes effect
        // immediately.
        D_t = DeltaTime = t; //改变倒计时 
    }

    public bool UnLock { get { return m_UnLock; } set { m_UnLock = value; } }

    //动画是否完成,控制隐藏和显示
    public bool AnimaComplete
    {
        get { return m_AnimaComplete; }
        set
        {
            // The branches mirror each other: true turns the Animator off, shows the clone opaque
            // and hides the sprite; false does the reverse, so only one of the two images is
            // visible at a time.
            if (value) //动画完成
            {
                _Animator.enabled = false;
                TempObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                TempObj.SetActive(true);
                Sprite_Renderer.color = new Color(1, 1, 1, 0);
            }
            else //离开动画的时候,显示原有的东西,动画暂停
            {
                _Animator.enabled = true;

                TempObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                TempObj.SetActive(false);
                Sprite_Renderer.color = new Color(1, 1, 1, 1);
            }

            m_AnimaComplete = value;
        }
    }

}
