/*
 * Drives the player hero's side-scrolling run and siege. Update moves the hero through three
 * phases: right to the wall, right again to the right edge point, then back left. CheckPos,
 * reached through Move and Attack, decides when to switch between moving, attacking, the leftward
 * run and a full Reset to the start point. ChangeHeroAnima picks which paired move/attack objects
 * are active, and StartMove and StartAttack toggle them along with the formations. The buff
 * properties mirror their timers into GameGlobal.curPlayer, so the player data follows the
 * countdowns Update drives.
 */
using UnityEngine;
using System.Collections.Generic;
using static Config;

public class HeroCtrl : MonoBehaviour
{
    public List<GameObject> RoleAnim_Moves = new List<GameObject>();
    public List<GameObject> RoleAnim_Attacks = new List<GameObject>();

    private GameObject RoleAnim_Move;
    private GameObject RoleAnim_Attack;

    private SpriteRenderer Sprite_Renderer_Move;

    public GameObject CityInfo;

    public GameObject Scene_Texture;
    /// <summary>
    /// Speed for the third, leftward phase and its scene scroll; it comes from test.move_rate
    /// rather than from the hero's stored move speed.
    /// </summary>
    private float TexMoveSpeed = 400 * test.move_rate;

    public GameObject ParticleMask;
    public GameObject MaskTexMove;

    public GameObject AttackEffect;
    public GameObject AttackCityObj;

    public UITexture ChangeRole;
    /// <summary>
    /// Seconds elapsed in the hero-switch cooldown, where 1 means ready; starting at 1 lets the
    /// first switch happen at once.
    /// </summary>
    private float m_CD = 1;

    /// <summary>
    /// Fade level shared by the hero sprite and the Obstacle panel during the second phase on
    /// sub-city 0; Reset puts it back to 1.
    /// </summary>
    private float alpha = 1;

    public GameObject FloatingTxtWall;

    public UIPanel Obstacle;

    private Vector3 Start_Scene_Texture_Pos = new Vector3(0, -202, 0);
    /// <summary>
    /// Leftmost x the scene texture scrolls to, set in Start from the number of scene textures.
    /// </summary>
    private float Target_Scene_Texture_PosX;

    public UIPanel FloatingTxtPanel;

    [HideInInspector]
    public List<GameObject> Soldiers_Attack = new List<GameObject>();   //士兵动画
    [HideInInspector]
    public List<GameObject> Support_Heros_Attack = new List<GameObject>();   //伙伴动画
    [HideInInspector]
    public List<string> SoldierPrefabNames = new List<string>();

    /// <summary>
    /// Hero move speed cached once in Start; later changes to HeroData.MoveSpeed are not read here.
    /// </summary>
    private float PrefMoveSpeed;

    private bool m_Victory;
    private bool m_ArmyDamagePlus;
    private bool m_SupportAttackPlus;
    private bool m_AutoSupply;
    /// <summary>
    /// Makes the wall-contact setup fire once per approach; setting IsVictory to false clears it.
    /// </summary>
    private bool Init_Msd;
    private static HeroCtrl _instance;

    private HeroCtrl() { }

    private static readonly object Ob = new object();

    //单例模式
    public static HeroCtrl Instance
    {
        // Resolved lazily by finding the object named UI Root and taking its HeroCtrl; if that
        // object is absent the result stays null and the search repeats on the next access.
        get
        {
            if (_instance == null)
            {
                // Double-checked locking: the second null test stops two callers that both passed
                // the first test from both running the lookup.
                lock (Ob)
                {
                    if (_instance == null)
                    {
                        GameObject go = GameObject.Find("UI Root");
                        if (go != null)
                        {
                            _instance = go.GetComponent<HeroCtrl>();
                        }
                    }
                }
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Order matters here: Accelerate selects the attack object, then ChangeHeroAnima selects
        // the move object that StartMove uses without a null check.
        PrefMoveSpeed = HeroData.Instance.MoveSpeed;
        // The limit steps -640 for each scene texture after the first, e.g. 3 textures give -1280;
        // with one texture and the scene at x 0 nothing scrolls.
        Target_Scene_Texture_PosX = (GameCtrl.Instance.Scene_Texs.Count - 1) * -640;
        Accelerate();
        ChangeHeroAnima();
        StartMove();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F))
        {
            PlayerPrefs.DeleteAll();
        }else if(Input.GetKeyDown(KeyCode.H))
        {
            GameCtrl.Instance.PlayAudio(0);
        }else if(Input.GetKeyDown(KeyCode.G)){
        }
            
        //开启卡牌人物出发演示
        if (GameGlobal.curPlayer.Cartoon_Play == CartoonPlay.Playing && GameGlobal.curPlayer.CityID == 1)
        {
            // While the opening card cartoon plays in city 1, every timer, fade and movement below
            // is frozen for that frame.
            return;
        }

        // Refills the switch cooldown toward 1 over one second and mirrors it into the ChangeRole
        // fill, e.g. 0.5 s after a switch the fill is half; the clamp keeps the fill from passing
        // 1.
        if (ChangeHero_CD < 1)
        {
            ChangeHero_CD += Time.deltaTime;

            if (ChangeHero_CD >= 1)
            {
                ChangeHero_CD = 1;
            }

            ChangeRole.fillAmount = ChangeHero_CD;
        }

        // Army damage buff countdown shown in whole seconds, e.g. 4.7 remaining shows 4s; on
        // expiry the property setter also clears curPlayer.ArmyDamagePlus, and the label is
        // blanked.
        if (ArmyDamagePlus && PlusTime_atc > 0)
        {
            PlusTime_atc -= Time.deltaTime;
            GameCtrl.Instance.AttackCity_ArmyDamagePlus.text = Mathf.FloorToInt(PlusTime_atc) + "s";

            if (PlusTime_atc <= 0)
            {
                ArmyDamagePlus = false;
                GameCtrl.Instance.AttackCity_ArmyDamagePlus.text = string.Empty;
            }
        }

        // Counts down through the PlusTime property, so curPlayer.SupportAttackTime tracks it
        // every frame. The icon is re-shown if it was hidden while the buff is on. The check at
        // zero or below is needed because the PlusTime setter only ends the buff on an exact 0.
        if (SupportAttackPlus && PlusTime > 0)
        {
            PlusTime -= Time.deltaTime;
            GameCtrl.Instance.Skill_Plus.text = GameGlobal.ShowRestTime(PlusTime, 2) + "M";

            if (GameCtrl.Instance.Skill_Plus_Icn.gameObject.activeInHierarchy == false)
            {
                GameCtrl.Instance.Skill_Plus_Icn.gameObject.SetActive(true);
            }

            if (PlusTime <= 0)
            {
                SupportAttackPlus = false;
            }
        }

        // Supply runs every frame while on; its countdown only runs while time remains, so with no
        // time left the supply stays on until the flag is set false.
        if (AutoSupply)
        {
            ResourceCtrl.Instance.AutoSupply(0.9f);

            if (RestTimeAutoSly > 0)
            {
                RestTimeAutoSly -= Time.deltaTime;
                if (RestTimeAutoSly <= 0)
                {
                    AutoSupply = false;
                }
            }
        }


        // Victory freezes the attack animation and hides the wall text.
        if (IsVictory)  //任务或结束动画
        {
            RoleAnim_Attack.GetComponent<Animator>().enabled = false;
            FloatingTxtWall.SetActive(false);

            // In the second movement phase the victory flag is dropped at once, and its setter
            // restarts movement.
            if (GameGlobal.curPlayer.Move_State == MoveState.TexMove)
            {
                IsVictory = false;
                return;
            }

            // Otherwise the Obstacle panel and the attack sprite fade together at 1 alpha per
            // second, and movement is skipped until the fade reaches 0 and clears the flag.
            if (Obstacle.alpha > 0)
            {
                Obstacle.alpha -= Time.deltaTime;
                RoleAnim_Attack.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Obstacle.alpha);
                if (Obstacle.alpha <= 0)
                {
                    Obstacle.alpha = 0;
                    IsVictory = false;
                }

                return;
            }
        }

        if (GameGlobal.curPlayer.Role_State == RoleState.Move)
        {
            // MoveTowards from 0 yields the smaller of the frame step and the wall distance, e.g.
            // PrefMoveSpeed 200 at 0.02 s gives 4 units per frame.
            if (GameGlobal.curPlayer.Move_State == MoveState.PrefMove)  //第一阶段移动
            {
                RoleAnim_Move.transform.localPosition += new Vector3(Mathf.MoveTowards(0, Mathf.Abs(GameGlobal.CritalPosL.x - GameGlobal.WallPos.x), Time.deltaTime * PrefMoveSpeed), 0, 0);
                // The attack-city object trails 90 units left of the hero, and its y becomes 0
                // because the hero's own y is subtracted.
                AttackCityObj.transform.localPosition = RoleAnim_Move.transform.localPosition - new Vector3(90, RoleAnim_Move.transform.localPosition.y, 0);

                // The scene scrolls left at the hero's pace, at most 640 per frame, while it is
                // still right of Target_Scene_Texture_PosX.
                if (Scene_Texture.transform.localPosition.x > Target_Scene_Texture_PosX)
                    Scene_Texture.transform.localPosition -= new Vector3(Mathf.MoveTowards(0, Mathf.Abs(640), Time.deltaTime * PrefMoveSpeed), 0, 0);

                //英雄碰撞悬浮文字墙出现
                if (Mathf.Abs(RoleAnim_Move.transform.localPosition.x - GameGlobal.WallPos.x) < 50 && !Init_Msd)
                {
                    // Within 50 units of the wall, enemies are placed and the city HP is shown;
                    // Init_Msd stops this from repeating on later frames.
                    Init_Msd = true;
                    FloatingTxtWall.SetActive(true);
                    EnemyPosCtrl.Instance.SetUpEnemy();
                    GameGlobal.ShowCityHP();
                }
            }
            else if (GameGlobal.curPlayer.Move_State == MoveState.TexMove)  //第二阶段移动(不碰撞)
            {
                // The second phase runs right at 1.5 times the first phase's speed, each step
                // capped by the wall-to-right-edge distance.
                RoleAnim_Move.transform.localPosition += new Vector3(Mathf.MoveTowards(0, Mathf.Abs(GameGlobal.CritalPosR.x - GameGlobal.WallPos.x), Time.deltaTime * PrefMoveSpeed * 1.5f), 0, 0);
                AttackCityObj.transform.localPosition = RoleAnim_Move.transform.localPosition - new Vector3(90, RoleAnim_Move.transform.localPosition.y, 0);


                // On sub-city 0 the hero and Obstacle fade at 0.5 alpha per second, so a full fade
                // takes 2 seconds; the clamp holds alpha at 0.
                if (GameGlobal.curPlayer.SubCityID == 0 && alpha > 0)
                {
                    alpha -= Time.deltaTime * .5f;

                    if (alpha <= 0)
                    {
                        alpha = 0;
                    }
                    RoleAnim_Move.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

                    Obstacle.alpha = alpha;
                }

            }
            else if (GameGlobal.curPlayer.Move_State == MoveState.AllMove)  //第三阶段移动(不碰撞)
            {
                // The third phase runs back left at TexMoveSpeed, each step capped by the span
                // between the two edge points.
                RoleAnim_Move.transform.localPosition -= new Vector3(Mathf.MoveTowards(0, Mathf.Abs(GameGlobal.CritalPosL.x - GameGlobal.CritalPosR.x), Time.deltaTime * TexMoveSpeed), 0, 0);
                AttackCityObj.transform.localPosition = RoleAnim_Move.transform.localPosition - new Vector3(90, RoleAnim_Move.transform.localPosition.y, 0);

                // The mask follows 50 units right of the hero at a fixed y of -202.
                MaskTexMove.transform.localPosition = new Vector3(50 + RoleAnim_Move.transform.localPosition.x, -202, 0);

                if (Scene_Texture.transform.localPosition.x > Target_Scene_Texture_PosX)
                    Scene_Texture.transform.localPosition -= new Vector3(Mathf.MoveTowards(0, Mathf.Abs(640), Time.deltaTime * TexMoveSpeed), 0, 0);
            }


            // The hero's x is published to GameGlobal after every movement frame.
            GameGlobal.HeroPx = RoleAnim_Move.transform.localPosition.x;
        }
        else if (GameGlobal.curPlayer.Role_State == RoleState.Attack)   //第一阶段攻击
        {
        }
    }

    //检测点切换状态
    public void CheckPos()
    {
        

        // First phase: left of the wall, StartMove keeps the run going; at or past it, and outside
        // Victory, StartAttack begins the siege.
        if (GameGlobal.curPlayer.Move_State == MoveState.PrefMove)
        {
            if (RoleAnim_Move.transform.localPosition.x < GameGlobal.WallPos.x)
            {
                StartMove();
                return;
            }
            else if (RoleAnim_Move.transform.localPosition.x >= GameGlobal.WallPos.x && GameGlobal.curPlayer.Role_State != RoleState.Victory)
            {
                float a = Scene_Texture.transform.localPosition.x;

                StartAttack();
                return;
            }

        }
        else if (GameGlobal.curPlayer.Move_State == MoveState.TexMove)
        {
            // Second phase: past the right edge point, a non-zero SubCityID switches to the
            // leftward phase and shows the mask, while sub-city 0 ends the run with Reset.
            if (RoleAnim_Move.transform.localPosition.x < GameGlobal.CritalPosR.x)
            {
                StartMove();
                return;
            }
            else if (RoleAnim_Move.transform.localPosition.x >= GameGlobal.CritalPosR.x && GameGlobal.curPlayer.Role_State != RoleState.Victory)
            {
                if (GameGlobal.curPlayer.SubCityID != 0)
                {
                    GameGlobal.curPlayer.Move_State = MoveState.AllMove;

                    if (!MaskTexMove.activeInHierarchy)
                    {
                        MaskTexMove.SetActive(true);
                    }
                }
                else
                {
                    Reset();
                }
                return;
            }


        }
        else if (GameGlobal.curPlayer.Move_State == MoveState.AllMove)
        {

            // Third phase: once the hero is left of CritalPosL, Reset restarts the first phase,
            // and the mask is hidden and parked at x 550.
            if (RoleAnim_Move.transform.localPosition.x < GameGlobal.CritalPosL.x)
            {
                Reset();

                if (MaskTexMove.activeInHierarchy)
                {
                    MaskTexMove.SetActive(false);
                    MaskTexMove.transform.localPosition = new Vector3(550, -202, 0);
                }

                return;
            }
        }
    }


    //加速动画
    public void Accelerate()
    {
        // Picks the attack object for the current hero index and sets its Animator speed to the
        // hero's attack speed; the index must be valid for RoleAnim_Attacks.
        RoleAnim_Attack = RoleAnim_Attacks[GameGlobal.curPlayer.Hero_Anima_Index];
        RoleAnim_Attack.GetComponent<Animator>().speed = HeroData.Instance.AttakSpeed;
    }

    //循环切换英雄
    public void Loop_Hero_Anima_Index()
    {
        // Switching is refused during Victory or while the cooldown is under 1; a successful
        // switch zeroes the cooldown for Update to refill.
        if (GameGlobal.curPlayer.Role_State == RoleState.Victory)
            return;

        if (ChangeHero_CD < 1)
        {
            return;
        }

        ChangeHero_CD = 0;

        // The index wraps to 0 after the last entry, e.g. with 3 heroes index 2 becomes 0.
        GameGlobal.curPlayer.Hero_Anima_Index = GameGlobal.curPlayer.Hero_Anima_Index == RoleAnim_Moves.Count - 1 ? 0 : GameGlobal.curPlayer.Hero_Anima_Index + 1;
        ChangeHeroAnima();
    }

    //根据Hero_Anima_Index，实例化人物动画
    public void ChangeHeroAnima()
    {
        if (GameGlobal.curPlayer.Role_State == RoleState.Victory)
            return;

        // The move and attack lists are paired by index, so unequal counts abort the switch.
        if (RoleAnim_Moves.Count != RoleAnim_Attacks.Count)
        {
            Debug.LogError("Lack Animation!");
            return;
        }

        //改变头像
        GameCtrl.Instance.ChangeHeadIcn();

        // A negative index is raised to 0.
        int i = Mathf.Min(Mathf.Max(0, GameGlobal.curPlayer.Hero_Anima_Index), RoleAnim_Moves.Count);

        if (RoleAnim_Move != null)
        {
            RoleAnim_Move.SetActive(false);
        }
        // The new move object takes the old one's position, so a switch mid-run does not jump; the
        // first pick starts at CritalPosL.
        RoleAnim_Moves[i].transform.localPosition = RoleAnim_Move == null ? GameGlobal.CritalPosL : RoleAnim_Move.transform.localPosition;
        RoleAnim_Move = RoleAnim_Moves[i];
        Sprite_Renderer_Move = RoleAnim_Move.GetComponent<SpriteRenderer>();
        // Only the object matching the current role state is left active.
        RoleAnim_Move.SetActive(GameGlobal.curPlayer.Role_State == RoleState.Move);

        if (RoleAnim_Attack != null && RoleAnim_Attack.activeInHierarchy)
        {
            RoleAnim_Attack.SetActive(false);
        }
        RoleAnim_Attack = RoleAnim_Attacks[i];
        // The animator and full opacity are restored in case a victory fade left them off or
        // transparent.
        RoleAnim_Attack.GetComponent<Animator>().enabled = true;
        RoleAnim_Attack.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        RoleAnim_Attack.SetActive(GameGlobal.curPlayer.Role_State == RoleState.Attack);

        Accelerate();

        // Saves through GameGlobal.SetPrefs only once a PlayerData key exists.
        if (!PlayerPrefs.HasKey("PlayerData"))
        {
            return;
        }
        GameGlobal.SetPrefs();
    }

    //开始移动
    public void StartMove()
    {
        if (GameGlobal.curPlayer.Role_State != RoleState.Move)
            GameGlobal.curPlayer.Role_State = RoleState.Move;

        if (!RoleAnim_Move.activeInHierarchy)
        {
            RoleAnim_Move.SetActive(true);
        }

        if (RoleAnim_Attack.activeInHierarchy)
        {
            RoleAnim_Attack.SetActive(false);
        }

        if (!AttackCityObj.activeInHierarchy)
        {
            AttackCityObj.SetActive(true);
        }

        if (CityInfo.activeInHierarchy)
        {
        }

        if (AttackEffect.activeInHierarchy)
        {
            AttackEffect.SetActive(false);
        }

        // Each FormationEdit of the Move type rebuilds its formation; other formations are left as
        // they are.
        FormationEdit[] fs = UnityEngine.Object.FindObjectsOfType<FormationEdit>();
        for (int i = 0; i < fs.Length; i++)
        {
            if (fs[i].FormationType != FormationType.Move)
                continue;

            fs[i].EditFormation();
        }
        fs = null;
    }

    //开始攻击
    public void StartAttack()
    {
        // Mirror of StartMove: sets the Attack role state, shows the attack animation and effect,
        // hides the move animation, and afterwards rebuilds the Attack formations and enemy
        // stations.
        if (GameGlobal.curPlayer.Role_State != RoleState.Attack)
            GameGlobal.curPlayer.Role_State = RoleState.Attack;

        if (RoleAnim_Move.activeInHierarchy)
        {
            RoleAnim_Move.SetActive(false);
        }

        if (!RoleAnim_Attack.activeInHierarchy)
        {
            RoleAnim_Attack.SetActive(true);
        }

        if (!AttackEffect.activeInHierarchy)
        {
            AttackEffect.SetActive(true);
        }

        FormationEdit[] fs = UnityEngine.Object.FindObjectsOfType<FormationEdit>();
        for (int i = 0; i < fs.Length; i++)
        {
            if (fs[i].FormationType != FormationType.Attack)
                continue;

            fs[i].EditFormation();
        }

        //修正士兵初始位置
        EnemyPosCtrl.Instance.FormMsdStation();

        fs = null;
    }

    //恢复
    public void Reset()
    {
        // Hides the move object and returns it to the left start point; StartMove below shows it
        // again.
        if (RoleAnim_Move)
        {
            RoleAnim_Move.SetActive(false);
            RoleAnim_Move.transform.localPosition = GameGlobal.CritalPosL;
        }

        alpha = 1;
        // Sprite_Renderer_Move is set by ChangeHeroAnima, so a hero must have been picked before
        // Reset.
        Sprite_Renderer_Move.color = new Color(1, 1, 1, 1);

        Obstacle.alpha = 1;

        // Role state is cleared and the first phase selected, so StartMove begins a fresh
        // approach.
        GameGlobal.curPlayer.Role_State = RoleState.Null;
        GameGlobal.curPlayer.Move_State = MoveState.PrefMove;
        StartMove();

        CityInfo.SetActive(true);
        GameGlobal.ShowCityName();
        GameCtrl.Instance.OpenParticleMask();

        // A city id missing from CityParser.Infos keeps the current scene texture; otherwise the
        // map of the first CityInfoList entry is loaded.
        if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
        {
            return;
        }
        CityDef def = CityParser.Infos[GameGlobal.curPlayer.CityID];
        GameCtrl.Instance.UpdateSceneTex(def.CityInfoList[0].CityMap);

    }

    //主角停止移动
    public void StopMove()
    {

    }

    //主角停止攻击
    public void StopAttack()
    {

    }

    //移动状态，判断位置
    public void Move()
    {
        CheckPos();
    }

    //攻击状态，伤害
    public void Attack()
    {
        // CheckPos runs first and may end the attack, and then no damage is dealt in this call.
        CheckPos();

        if (GameGlobal.curPlayer.Role_State != RoleState.Attack)
            return;

        // Random.Range with ints yields 0 to 99, so a rate of 0.25 crits on 25 of the 100 values;
        // a crit multiplies by Critical_damage, otherwise by 1.
        float t = UnityEngine.Random.Range(0, 100) < 100 * GameGlobal.curPlayer.Critical_Rate ? GameGlobal.curPlayer.Critical_damage : 1;
        string hurt = GameGlobal.Num_Multiply(HeroData.Instance.AttackPower, t);


        // The last argument tells DelteCityHP whether the multiplier was 1.
        GameGlobal.DelteCityHP("-" + hurt, false, t == 1);
    }

    public void AttckCity(int id)
    {
        // City skills by id act only in the attack state; ids outside 1 to 6 do nothing.
        if (GameGlobal.curPlayer.Role_State != RoleState.Attack)
            return;
        
        string hurt = string.Empty;
        switch (id)
        {
            // Id 1 deals the stored flat damage; id 2 deals a percentage of the city's current HP.
            case 1:
            
                hurt = GameGlobal.curPlayer.AttackCity_Attack_1;
                GameGlobal.DelteCityHP("-" + hurt, true, false);
                break;
            case 2:
                hurt = GameGlobal.Num_Multiply(GameGlobal.curPlayer.CurCityHP.GetMoney(), GameGlobal.curPlayer.AttackCity_Attack_2_Percent);
                GameGlobal.DelteCityHP("-" + hurt, true, false);
                break;
            case 3:
            
                // Id 3 gives one money to a random task whose Level is not 0; with no such task
                // nothing happens.
                List<int> indexes = new List<int>();
                for (int j = 0; j < GameGlobal.curPlayer.Tasks.Count; j++)
                {
                    if (GameGlobal.curPlayer.Tasks[j].Level == 0)
                        continue;
                    indexes.Add(j);
                }

                if (indexes.Count == 0)
                    return;
            
                int randomIndex = UnityEngine.Random.Range(0, indexes.Count);
                Task t = GameGlobal.curPlayer.Tasks[indexes[randomIndex]];
                t.AddMoney(1);
                break;
            case 4:
                // Id 4 starts the army damage buff, whose setter restarts its timer.
                Instance.ArmyDamagePlus = true;
                break;
            case 5:
                // Id 5 adds 1% of the soldier cap, floored, e.g. a cap of 250 adds 2.
                GameGlobal.ChangeCurSoldierNum(Mathf.FloorToInt(GameGlobal.curPlayer.MaxSoldierNum * 0.01f));
                break;
            case 6:
                // Id 6 passes 10% of the current CurMoney_1 amount to ChangeMoney_1.
                string num = GameGlobal.Num_Multiply(GameGlobal.curPlayer.CurMoney_1.GetMoney(), 0.1f);
                GameGlobal.ChangeMoney_1(num, false);
                break;
        }
    }

    //胜利状态
    public void Victory()
    {

    }

    /// <summary>
    /// Backing timers for the buff properties; Update reads and writes PlusTime_atc directly.
    /// </summary>
    private float PlusTime_atc;
    private float PlusTime_skill;
    private float RestTime_AutoSly;


    public bool IsVictory
    {
        get
        {
            return m_Victory;
        }
        set
        {
            if (value)
            {
                // Setting true moves to the second phase and stops the attack animation and
                // effect.
                GameGlobal.curPlayer.Move_State = MoveState.TexMove;
                RoleAnim_Attack.GetComponent<Animator>().enabled = false;
                AttackEffect.SetActive(false);
            }
            else
            {
                // Setting false restarts movement, restores the Obstacle and attack sprite, rearms
                // the wall trigger, and on sub-city 0 returns the scene to x 0.
                StartMove();

                Obstacle.alpha = 1;
                Init_Msd = false;
                if (GameGlobal.curPlayer.SubCityID == 0)
                {
                    Scene_Texture.transform.localPosition = new Vector3(0, -202, 0);
                }

                RoleAnim_Attack.GetComponent<Animator>().enabled = true;
                RoleAnim_Attack.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            m_Victory = value;
        }
    }

    public bool ArmyDamagePlus
    {
        get
        {
            return m_ArmyDamagePlus;
        }
        set
        {
            if (value)
            {
                // Turning the buff on resets its time to the full buff time rather than adding to
                // it.
                PlusTime_atc = GameGlobal.curPlayer.AttackCity_Attack_4_BuffTime;
            }

            GameGlobal.curPlayer.ArmyDamagePlus = m_ArmyDamagePlus = value;
        }
    }

    public bool SupportAttackPlus
    {
        get
        {
            return m_SupportAttackPlus;
        }
        set
        {
            if (value)
            {
                // Each activation adds 300 seconds, so two activations give 600. It is written
                // straight to the field, and curPlayer.SupportAttackTime catches up on the next
                // Update.
                PlusTime_skill += 300;
            }
            else
            {
                // Turning it off blanks the label and clears both support-hero lists.
                GameCtrl.Instance.Skill_Plus.text = string.Empty;
                GameGlobal.curPlayer.Support_Heroindexes.Clear();
                Support_Heros_Attack.Clear();
            }

            GameGlobal.curPlayer.SupportAttack = m_SupportAttackPlus = value;
            GameCtrl.Instance.Skill_Plus_Icn.gameObject.SetActive(value);
        }
    }

    public bool AutoSupply
    {
        get
        {
            return m_AutoSupply;
        }
        set
        {
            if (value)
            {
                // Each activation adds 86400 seconds, one day; turning it off zeroes the time.
                RestTimeAutoSly += 86400;
            }
            else
            {
                RestTimeAutoSly = 0;
            }

            GameGlobal.curPlayer.AutoSupply = m_AutoSupply = value;
        }
    }

    public float PlusTime
    {
        get
        {
            return PlusTime_skill;
        }
        set
        {
            // Only an exact 0 ends the buff here; Update handles times that fall below 0.
            if(value == 0)
                SupportAttackPlus = false;

            GameGlobal.curPlayer.SupportAttackTime = PlusTime_skill = value;
        }
    }

    public float RestTimeAutoSly
    {
        get
        {
            return RestTime_AutoSly;
        }
        set
        {
            // Every write, including the per-frame countdown, is mirrored into
            // curPlayer.AutoSupplyTime.
            GameGlobal.curPlayer.AutoSupplyTime = RestTime_AutoSly = value;
        }
    }

    public float ChangeHero_CD
    {
        get
        {
            return m_CD;
        }
        set
        {
            m_CD = value;
        }
    }
}
