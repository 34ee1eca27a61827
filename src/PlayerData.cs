/*
 * Holds the player's save record, which is serialized to JSON as a whole. Some values live outside
 * plain fields: the MoneyTool amounts and the static state in HeroData. GetData copies these into
 * int lists and plain fields before saving, and SetData copies them back after loading. SetData
 * expects GameGlobal.curPlayer to be assigned and HeroCtrl.Instance and SoldierParser.Infos to be
 * available. HeroData and ArmyData keep all their values in static fields, so every instance of
 * each shares one state. HeroData's getters combine that state with bonuses from curPlayer and
 * flags on HeroCtrl.
 */
using System.Collections.Generic;
using System;
using static Config;
using Common;
using UnityEngine;

public class PlayerData
{
    public int EnterCount = 0;

    //角色信息
    public RoleState Role_State;

    public GuideType Guide_Type;

    public AudioEffectType AudioEffect_Type;

    public CartoonPlay Cartoon_Play;


    public MoveState Move_State=MoveState.PrefMove;

    //0=剧情 1=人物  2=战场 3=商店
    public List<string> CartoonNames = new List<string>();

    public int CurCartoonID = 0;
    public int MaxCartoonID = 1;

    public DateTime LastTime=DateTime.MinValue;
    /// <summary>
    /// SetData restores the connect time from this string, not from LastTime.
    /// </summary>
    public string LastT=string.Empty;

    //金币
    public MoneyTool CurMoney_1 = new MoneyTool("1.8", "A");

    //降妖值
    public MoneyTool CurMoney_2 = new MoneyTool("500.0", string.Empty);

    //官印
    public MoneyTool CurMoney_3 = new MoneyTool("100.0", string.Empty);
    public long CurMoney_4;

    public int[] Guides = new int[5];

    /// <summary>
    /// These lists and the two CityHP lists below are snapshots of the matching
    /// MoneyTool.MoneyList. GetData writes them and SetData reads them, so between calls they can
    /// be stale.
    /// </summary>
    public List<int> MoneyList_1 = new List<int>();
    public List<int> MoneyList_2 = new List<int>();
    public List<int> MoneyList_3 = new List<int>();

    public float CurWeaponEdr=100;

    public float CurArmorEdr=100;

    public float CurFoodEdr=100;

    public float CurSoldierEdr=100;
    public int SubCityID=0;

    public int CurBuyTask=0;
    public int CurAutoTask = 0;
    public int MaxTaskID = 0;

    public int CityID=1;
    public MoneyTool CityHP=GameGlobal.Money_Tool("0");
    public MoneyTool CurCityHP = GameGlobal.Money_Tool("0");

    public List<int> MoneyList_CityHP = new List<int>();
    public List<int> MoneyList_CurCityHP = new List<int>();

    // 伏魔英雄 data
    public int[] CurFoodLevels = new int[] { 1/*TaskPoint*/,0/*MisAward*/,0/*Attack*/};
    /// <summary>
    /// These four fields are snapshots of HeroData values, filled by GetData and pushed back by
    /// SetData.
    /// </summary>
    public string Hero_Attak_Power="0";
    public float Hero_AttackPercent = 0;
    public float Hero_Attak_Speed = 1;
    public float Hero_Surival_Rate = 0;
    public int[] HeroBuyIndexes=new int[] { 1, 0, 0, 0,0,0,0,0 };

    public int Hero_Anima_Index = 0;

    /// <summary>
    /// HeroPlus_Attack multiplies AttackPower's result and HeroPlus_AtkSpeed multiplies AttakSpeed.
    /// </summary>
    public float HeroPlus_Task = 1;
    public float HeroPlus_MisAward = 1;
    public float HeroPlus_Attack = 1;
    public float HeroPlus_AtkSpeed = 1;

    public bool Hero_Plus_we = false;
    public bool Hero_Plus_sd = false;
    public bool Hero_Plus_food = false;

    public int Armry_HP;
    public int Armry_attackPower;

    //军团战场解锁情况
    public string AttackCity_Attack_1 = string.Empty; //战场一三 
    public float AttackCity_Attack_2_Percent = 0;//战场二   军团伤害增加
    public float AttackCity_Attack_4_DamagePlus = 0;//战场四   军团伤害增加

    public int Cur_AttackCityID = 0;//战场 额外  
    public float AttackCity_Attack_4_BuffTime = 5f;

    /// <summary>
    /// SetData copies this flag to HeroCtrl.Instance. HeroData's getters read HeroCtrl's copy, not
    /// this field.
    /// </summary>
    public bool ArmyDamagePlus=false;

    public int[] CurlLegion_Levels=new int[]{1,0,0,0};


    public int MaxSoldierPrefabNum = 0;//可解锁 士兵数目 策划界面值


    public int SoldierPrefabNum = 0;//已解锁 士兵数目
    public int CurSoldierLevel=1;
    public int MaxSoldierNum= 1000;
    public int[] SoldierNumAdd = new int[4];
    /// <summary>
    /// At zero, both army-attack formulas in HeroData return "0" without multiplying.
    /// </summary>
    public int CurSoldierNum = 1000;
    public int casualty_plus = 0;
    public float GradeUp_Cost_Reduce = 0;
    public float DeadNum_Reduce = 0;
    public string CurSoldierAttack = "0.01A";
    public float HeroAttackSpeed_Plus;
    public float SoliderMaxNum_Plus;

    public int CurArmorDefend =1;
    /// <summary>
    /// In AttackPower, an attack_plus_1 above 1 is replaced by a random factor from 1 to 1.21.
    /// attack_plus_2 multiplies directly, so at its default 0 the multiplier is 0.
    /// </summary>
    public float attack_plus_1, attack_plus_2;
    public float delte_percent = 0.5f;
    public float TaskAward_Rate = 0;
    public float ToTalAttack_Rate = 0;

    public int ReBornCount=1;

    public float Critical_Rate= 0f;
    public float Critical_damage= 2;

    /// <summary>
    /// These two hold seconds remaining at save time; SetData subtracts the time spent offline.
    /// </summary>
    public float SupportAttackTime = 0;
    public float SupportAttackPlus = 1;

    public bool SupportAttack = false;

    public bool AutoSupply= false;
    public float AutoSupplyTime = 0;

    //军团 
    public List<int> Support_Heroindexes = new List<int>();

    public bool HasRefrehPrefab = false;

    public string curHeroName="M豆";

    public HeroData Hero_Data = new HeroData();

    public ArmyData Army_Data = new ArmyData();

    public List<Config.Task> Tasks = new List<Config.Task>();
    public Dictionary<int, int> Task_Levels = new Dictionary<int, int>();


    public Dictionary<int, bool> AttackCity_UnLocks = new Dictionary<int, bool>();

    public List<Config.Quartermaster>Quartermasters = new List<Quartermaster>();
    public List<Config.AttackCity> AttackCitys = new List<AttackCity>();
    public List<Config.Soldier> Soldiers = new List<Config.Soldier>();

    public List<Config.Skill> Skills = new List<Config.Skill>();

    public List<Config.Technology> Technologys = new List<Technology>();

    public Dictionary<int, SoldierData> SoldlierPrefabIDs = new Dictionary<int, SoldierData>();

    /// <summary>
    /// Call this before serializing, so the mirrored lists and hero fields reflect the live values.
    /// </summary>
    public void GetData()
    {
        LastTime = DateTime.Now;
        LastT = DateTime.Now.ToString();

        MoneyList_1.Clear();
        MoneyList_1.AddRange(CurMoney_1.MoneyList);

        MoneyList_2.Clear();
        MoneyList_2.AddRange(CurMoney_2.MoneyList);

        MoneyList_3.Clear();
        MoneyList_3.AddRange(CurMoney_3.MoneyList);

        MoneyList_CityHP.Clear();
        MoneyList_CityHP.AddRange(CityHP.MoneyList);

        MoneyList_CurCityHP.Clear();
        MoneyList_CurCityHP.AddRange(CurCityHP.MoneyList);

        // Attack power, percent and speed come from HeroData's static fields, the values their
        // setters write, not from Hero_Data's getters.
        Hero_Attak_Power = HeroData.Attak_Power;
        Hero_AttackPercent = HeroData.Attack_Percent;
        Hero_Attak_Speed = HeroData.Attak_Speed;
        // SurivalRate's getter returns the static value unchanged, so reading it through the
        // instance is equivalent.
        Hero_Surival_Rate = Hero_Data.SurivalRate;

    }

    public void SetData()
    {
        // If parsing fails, TryParse yields DateTime.MinValue. The elapsed time is then huge, and
        // both timers below clamp to 0.
        DateTime.TryParse(LastT, out GameGlobal.LastConnectTime);

        // The maximum soldier level is simply the number of parsed soldier entries.
        GameGlobal.MaxSoldierLevel = SoldierParser.Infos.Count;

        CurMoney_1.MoneyList.Clear();
        CurMoney_1.MoneyList.AddRange(MoneyList_1);

        CurMoney_2.MoneyList.Clear();
        CurMoney_2.MoneyList.AddRange(MoneyList_2);

        CurMoney_3.MoneyList.Clear();
        CurMoney_3.MoneyList.AddRange(MoneyList_3);

        CityHP.MoneyList.Clear();
        CityHP.MoneyList.AddRange(MoneyList_CityHP);

        CurCityHP.MoneyList.Clear();
        CurCityHP.MoneyList.AddRange(MoneyList_CurCityHP);

        // These setters write HeroData's statics. AttackPercent stores into Attack_Percent, not
        // into the three parts, and AttakSpeed clamps to at least 1 and calls HeroCtrl.Accelerate.
        Hero_Data.AttackPower = Hero_Attak_Power;
        Hero_Data.AttackPercent = Hero_AttackPercent;
        Hero_Data.AttakSpeed = Hero_Attak_Speed;
        Hero_Data.SurivalRate = Hero_Surival_Rate;

        // These are read from GameGlobal.curPlayer, which is this same object when SetData is
        // called on curPlayer.
        float supporttime = GameGlobal.curPlayer.SupportAttackTime;
        float autosupplytime = GameGlobal.curPlayer.AutoSupplyTime;

        HeroCtrl.Instance.SupportAttackPlus = SupportAttack;
        HeroCtrl.Instance.ArmyDamagePlus = ArmyDamagePlus;
        HeroCtrl.Instance.AutoSupply = AutoSupply;

        // Example: a saved SupportAttackTime of 120 with 45 s offline leaves PlusTime 75. After
        // 200 s offline it leaves 0.
        var t = DateTime.Now - GameGlobal.LastConnectTime;
        HeroCtrl.Instance.PlusTime = Mathf.Max(0, supporttime - Convert.ToSingle(t.TotalSeconds));
        HeroCtrl.Instance.RestTimeAutoSly = Mathf.Max(0, autosupplytime - Convert.ToSingle(t.TotalSeconds));


    }
}

/// <summary>
/// Has no instance fields; every HeroData reads and writes the same statics.
/// </summary>
public class HeroData
{
    private static HeroData instance;
    public static string Attak_Power="1.0A";
    public static float Attack_Percent = 0;
    public static float Attack_Percent_1 = 1;
    public static float Attack_Percent_2 = 0;
    public static float Attack_Percent_3 = 0;
    public static float Attak_Speed = 1;
    static float Surival_Rate=0;
    static float Move_Speed=200f;

    private static object ob = new object();

    public string AttackPower
    {
        get
        {
            float damagePlus = 0, atk = 0;

            float attackPlus = GameGlobal.curPlayer.attack_plus_1 > 1 ? UnityEngine.Random.Range(1f, 1.21f) : GameGlobal.curPlayer.attack_plus_1;

            damagePlus = HeroCtrl.Instance.ArmyDamagePlus ? GameGlobal.curPlayer.AttackCity_Attack_4_DamagePlus : 0;
            atk = HeroCtrl.Instance.SupportAttackPlus ? GameGlobal.curPlayer.SupportAttackPlus : 1;

            // Army attack is CurSoldierAttack × CurSoldierNum × (1 + damagePlus) × AttackPercent.
            // With defaults (1000 soldiers, no bonus, parts 1 + 0 + 0), that is CurSoldierAttack ×
            // 1000.
            string armyAttack = GameGlobal.curPlayer.CurSoldierNum == 0 ? "0" : GameGlobal.Num_Multiply(GameGlobal.curPlayer.CurSoldierAttack, GameGlobal.curPlayer.CurSoldierNum * (1 + damagePlus) * AttackPercent);

            string total = GameGlobal.MoneyTool_Add(Attak_Power, armyAttack).GetMoney();

            // The formula uses the static Attack_Percent (set through the AttackPercent setter),
            // while army attack uses the sum of the three parts.
            float multiplier = (Attack_Percent + 1) * GameGlobal.curPlayer.attack_plus_2 * attackPlus * atk * (1 + GameGlobal.curPlayer.ToTalAttack_Rate) * GameGlobal.curPlayer.HeroPlus_Attack;

            return  GameGlobal.Num_Multiply(total, multiplier);
        }
        set
        {
            Attak_Power = value;
        }
    }

    /// <summary>
    /// Same army term as inside AttackPower, without the hero base or the multipliers.
    /// </summary>
    public string ArmyAttack
    {
        get
        {
            float damagePlus = 0;

            damagePlus = HeroCtrl.Instance.ArmyDamagePlus ? GameGlobal.curPlayer.AttackCity_Attack_4_DamagePlus : 0;

            return GameGlobal.curPlayer.CurSoldierNum == 0 ? "0" : GameGlobal.Num_Multiply(GameGlobal.curPlayer.CurSoldierAttack, GameGlobal.curPlayer.CurSoldierNum * (1 + damagePlus) * AttackPercent);
        }
    }

    /// <summary>
    /// The getter returns Attack_Percent_1 + _2 + _3, while the setter writes Attack_Percent, so a
    /// written value is not what is read back.
    /// </summary>
    public float AttackPercent
    {
        get
        {
            return Attack_Percent_1 + Attack_Percent_2 + Attack_Percent_3;
        }
        set
        {
            Attack_Percent = value;
        }
    }
    public float AttackPercent_1
    {
        get
        {
            return Attack_Percent_1;
        }
        set
        {
            Attack_Percent_1 = value;
        }
    }
    public float AttackPercent_2
    {
        get
        {
            return Attack_Percent_2;
        }
        set
        {
            Attack_Percent_2 = value;
        }
    }

    public float AttackPercent_3
    {
        get
        {
            return Attack_Percent_3;
        }
        set
        {
            Attack_Percent_3 = value;
        }
    }

    public float AttakSpeed
    {
        get
        {
            // The stored speed is scaled by the player bonus and test.attack_rate on every read.
            return Attak_Speed * GameGlobal.curPlayer.HeroPlus_AtkSpeed*test.attack_rate;
        }
        set
        {
            Attak_Speed = Mathf.Max(1, value);
            if (HeroCtrl.Instance != null)
                HeroCtrl.Instance.Accelerate();
        }
    }

    public float SurivalRate
    {
        get
        {
            return Surival_Rate;
        }
        set
        {
            Surival_Rate = value;
        }
    }
    public float MoveSpeed
    {
        get
        {
            // The stored speed is scaled by test.move_rate on every read.
            return Move_Speed * test.move_rate;
        }
        set
        {
            Move_Speed = value;
        }
    }

    /// <summary>
    /// Double-checked locking on ob makes only one instance get created even under concurrent first
    /// access.
    /// </summary>
    public static HeroData Instance
    {
        get
        {
            if (instance == null)
            {
                lock (ob)
                {
                    if (instance == null)
                    {
                        instance = new HeroData();
                    }
                }
            }
            return instance;
        }
    }
}

/// <summary>
/// Its setters add rather than assign, and the totals are static. Example: setting HP to 10, then
/// to 5, makes HP read 15.
/// </summary>
public class ArmyData
{
    public static int SoldierNum=0;
    public static int TotalHP;
    public static int AttackPower;

    
    public int HP { get { return TotalHP; } set { TotalHP += value; } }
    public int Attack { get { return AttackPower; } set { AttackPower += value; } }
}
