/*
 * Places soldier and support-hero GameObjects under two parent objects at random local positions,
 * as a move or an attack formation chosen by FormationType. SetupPrefabName turns the player's
 * soldier IDs and levels into name prefixes and shares that list through HeroCtrl.Instance. The
 * station methods read this list and instantiate "move" or "attack" prefabs from it.
 * SetUpSupportHero stores random distinct hero indexes on curPlayer, and the hero station methods
 * place nothing until that list is filled. Attack lists are mirrored into HeroCtrl.Instance, so
 * emptying either copy makes the next attack call rebuild the objects; otherwise existing objects
 * are only given new random positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;


public class FormationEdit : MonoBehaviour
{
    public FormationType FormationType;
    public GameObject Formation_hero;
    public GameObject Formation_soldier;

    /// <summary>
    /// Records that the TexMove state has already been entered, so the lists are cleared once on
    /// entry and not on every call while it lasts.
    /// </summary>
    private bool IsTxMove;

    // 队形站位范围 hero
    private float PosX_Min_h = -0.36f;
    /// <summary>
    /// Each Min/Max pair bounds one UnityEngine.Random.Range call, so a support hero lands at local
    /// x in -0.36..-0.03 and y in -0.77..-0.01 under Formation_hero, in both move and attack
    /// formations.
    /// </summary>
    private float PosX_Max_h = -0.03f;
    private float PosY_Min_h = -0.77f;
    private float PosY_Max_h = -0.01f;
    // 队形站位范围 soldier
    private float PosX_Min = -0.7f;
    /// <summary>
    /// Used only by FormSdAttackStation, for attack soldiers.
    /// </summary>
    private float PosX_Max = 0.1f;
    private float PosY_Min = -0.97f;
    private float PosY_Max = -0.14f;
    
    // move state
    private float PosX_Min_move = -1.5f;
    /// <summary>
    /// Used only by FormSdMoveStation. Move soldiers sit further left (x -1.5..-0.45) and higher (y
    /// -0.15..0.7) than attack soldiers.
    /// </summary>
    private float PosX_Max_move = -0.45f;
    private float PosY_Min_move = -0.15f;
    private float PosY_Max_move = 0.7f;
    // move
    private List<string> SoldierPrefabNames = new List<string>();
    /// <summary>
    /// An empty list is the only signal that makes FormSdMoveStation spawn move soldiers again.
    /// </summary>
    private List<GameObject> Soldiers_Move = new List<GameObject>();
    /// <summary>
    /// Mirrored into HeroCtrl.Instance.Soldiers_Attack after each rebuild.
    /// </summary>
    private List<GameObject> Soldiers_Attack = new List<GameObject>();
    // 支援英雄
    private List<int> Support_Heroindexes = new List<int>();
    /// <summary>
    /// Spawned move heroes. FormSpHeroMveStation spawns again only when this list is empty.
    /// </summary>
    private List<GameObject> Support_Heros_Move = new List<GameObject>();
    private List<GameObject> Support_Heros_Attack = new List<GameObject>();

    /// <summary>
    /// 指定队形
    /// </summary>
    public void EditFormation()
    {
        // Runs first on every call, so the station methods read current names from HeroCtrl.
        SetupPrefabName();
        if (FormationType == FormationType.Move)
        {
            // On entry to TexMove, the move lists are emptied so move objects respawn. HeroCtrl's
            // attack lists are emptied too, which forces the next attack formation to rebuild.
            if (GameGlobal.curPlayer.Move_State == MoveState.TexMove && !IsTxMove)
            {
                IsTxMove = true;
                Soldiers_Move.Clear();
                Support_Heros_Move.Clear();
                HeroCtrl.Instance.Soldiers_Attack.Clear();
                HeroCtrl.Instance.Support_Heros_Attack.Clear();
            }
            else if (GameGlobal.curPlayer.Move_State != MoveState.TexMove)
            {
                IsTxMove = false;
                if (GameGlobal.curPlayer.Role_State == RoleState.Move)
                {
                    if (GameGlobal.curPlayer.Move_State == MoveState.PrefMove)
                    {
                        
                    }
                }
            }
            FormSdMoveStation();
        }
        else if (FormationType == FormationType.Attack)
        {
            // Soldiers and heroes use separate parents, so the DestroyChildren call in one method
            // does not remove the other's objects.
            FormSdAttackStation();
            FormSpHeroAtkStation();
        }
    }

    public void SetUpSupportHero()
    {
        Support_Heroindexes.Clear();
        Support_Heros_Move.Clear();
        Support_Heros_Attack.Clear();
        // Random.Range with ints excludes the upper bound, so indexes run 1..RoleAnim_Moves.Count.
        // For example, with 3 move anims, count is 4, the draws come from {1,2,3} and all three
        // get picked.
        int count = HeroCtrl.Instance.RoleAnim_Moves.Count + 1;

        int index = 0;
        int i = 0;
        // Five distinct values, or as many as there are heroes when fewer than five.
        while (i < Mathf.Min(5, count - 1))//生成不重复数字，共五个
        {
            // Rejection sampling: a duplicate draw is retried without advancing i. The loop ends
            // because the target never exceeds the pool size, and with zero heroes it never runs.
            index = UnityEngine.Random.Range(1, count);
            if (!Support_Heroindexes.Contains(index))
            {
                Support_Heroindexes.Add(index);
                ++i;
            }
        }

        // Copied to curPlayer, which is where both hero station methods read it back.
        GameGlobal.curPlayer.Support_Heroindexes.Clear();
        GameGlobal.curPlayer.Support_Heroindexes.AddRange(Support_Heroindexes);
    }

    public void FormSpHeroMveStation()
    {
        if (FormationType != FormationType.Move)
        {
            return;
        }
        // Reloaded from curPlayer each call, so the choice made by SetUpSupportHero is the one
        // used.
        Support_Heroindexes.Clear();
        Support_Heroindexes.AddRange(GameGlobal.curPlayer.Support_Heroindexes);

        if (Support_Heroindexes.Count == 0)
        {
            return;
        }

        if (Support_Heros_Move.Count == 0)
        {
            // 移除之前的student
            Common.Helper.DestroyChildren(Formation_hero);

            for (int i = 0; i < Support_Heroindexes.Count; i++)
            {
                // "00" pads the index to two digits, so index 3 loads "Hero_03_move".
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.PrefabPath_Hero + "Hero_" + Support_Heroindexes[i].ToString("00") + "_move"));
                Common.Helper.Bind(Formation_hero.transform, go, false);
                go.transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min_h, PosX_Max_h), UnityEngine.Random.Range(PosY_Min_h, PosY_Max_h));
                Support_Heros_Move.Add(go);
            }
        }
        else {
            for (int i = 0; i < Support_Heros_Move.Count; i++)
            {
            }
        }
    }


    public void FormSpHeroAtkStation()
    {
        if (FormationType != FormationType.Attack)
        {
            return;
        }
        Support_Heroindexes.Clear();
        Support_Heroindexes.AddRange(GameGlobal.curPlayer.Support_Heroindexes);

        if (Support_Heroindexes.Count == 0)
        {
            return;
        }

        // Rebuilds if either copy is empty. Emptying HeroCtrl's list on TexMove entry therefore
        // forces new attack heroes.
        if (HeroCtrl.Instance.Support_Heros_Attack.Count == 0 || Support_Heros_Attack.Count == 0)
        {
            // 移除之前的student
            Common.Helper.DestroyChildren(Formation_hero);
            // Cleared here because only HeroCtrl's copy may have been empty, and stale entries
            // would otherwise remain.
            Support_Heros_Attack.Clear();

            for (int i = 0; i < Support_Heroindexes.Count; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.PrefabPath_Hero + "Hero_" + Support_Heroindexes[i].ToString("00") + "_attack"));
                Common.Helper.Bind(Formation_hero.transform, go, false);
                go.transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min_h, PosX_Max_h), UnityEngine.Random.Range(PosY_Min_h, PosY_Max_h));
                Support_Heros_Attack.Add(go);
            }
            HeroCtrl.Instance.Support_Heros_Attack.Clear();
            HeroCtrl.Instance.Support_Heros_Attack.AddRange(Support_Heros_Attack);
        }else{
            // With both lists filled, the existing heroes are only scattered again within the hero
            // range.
            for (int i = 0; i < Support_Heros_Attack.Count; i++)
            {
                Support_Heros_Attack[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min_h, PosX_Max_h), UnityEngine.Random.Range(PosY_Min_h, PosY_Max_h));
            }
        }
    }



    private void SetupPrefabName()
    {
        // Names are rebuilt only when none exist or the player's flag is clear. The flag is set
        // below, so clearing HasRefrehPrefab is what forces a rebuild.
        if (SoldierPrefabNames.Count != 0 && GameGlobal.curPlayer.HasRefrehPrefab)
        {
            return;
        }
        string ret = string.Empty;
        SoldierPrefabNames.Clear();
        Soldiers_Move.Clear();
        Soldiers_Attack.Clear();
        // The attack formation rebuilds its soldiers too, even when the move formation renamed
        // them first.
        HeroCtrl.Instance.Soldiers_Attack.Clear();

        // Name order follows the dictionary's enumeration order, and spawn order follows the
        // names.
        Dictionary<int, Config.SoldierData>.Enumerator it = GameGlobal.curPlayer.SoldlierPrefabIDs.GetEnumerator();
        while (it.MoveNext())
        {
            // An unknown soldier id aborts with an exception carrying the id and level.
            if (!SoldierPrefabInfoParser.Infos.ContainsKey(it.Current.Value.id))
            {
                throw new Exception(it.Current.Value.id + " " + it.Current.Value.level);
            }
            int ID = it.Current.Value.id;
            // Level is clamped to at least 1, so level 0 uses Names[0]. A level above the Names
            // length throws when indexed.
            int level = Mathf.Max(1, it.Current.Value.level);
            // A level-2 soldier takes Names[1] and gives "sd_<name>_". The station methods then
            // append "move" or "attack".
            ret = "sd_" + SoldierPrefabInfoParser.Infos[ID].Names[level - 1] + "_";
            SoldierPrefabNames.Add(ret);
        }

        // The same list instance is shared, and the station methods assign it back to
        // SoldierPrefabNames.
        HeroCtrl.Instance.SoldierPrefabNames = SoldierPrefabNames;
        GameGlobal.curPlayer.HasRefrehPrefab = true;
        GameGlobal.CurSoldierPrefabNum = GameGlobal.curPlayer.SoldlierPrefabIDs.Count;
    }

    private void FormSdMoveStation()
    {
        if (FormationType != FormationType.Move)
        {
            return;
        }

        // Reads HeroCtrl's list, so names set there by other code are honoured here.
        SoldierPrefabNames = HeroCtrl.Instance.SoldierPrefabNames;

        if (SoldierPrefabNames.Count == 0)
        {
            return;
        }

        // Spawns only when no move soldiers exist. Otherwise the current ones are left where they
        // are.
        if (Soldiers_Move.Count == 0)
        {
            // 移除之前的student
                Common.Helper.DestroyChildren(Formation_soldier);
            for (int i = 0; i < SoldierPrefabNames.Count; i++)
            {
                // For example, PrefabPath_Sd_Move + "sd_<name>_" + "move".
                string path = GameGlobal.PrefabPath_Sd_Move + SoldierPrefabNames[i] + "move";
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(path));
                Common.Helper.Bind(Formation_soldier.transform, go, false);
                go.transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min_move, PosX_Max_move), UnityEngine.Random.Range(PosY_Min_move, PosY_Max_move));
                Soldiers_Move.Add(go);
            }
        }
    }

    private void FormSdAttackStation()
    {
        if (FormationType != FormationType.Attack)
        {
            return;
        }
        SoldierPrefabNames = HeroCtrl.Instance.SoldierPrefabNames;
        // With no names, all attack soldiers are torn down in both lists and under the parent.
        if (SoldierPrefabNames.Count == 0)
        {
            Soldiers_Attack.Clear();
            HeroCtrl.Instance.Soldiers_Attack.Clear();
            Common.Helper.DestroyChildren(Formation_soldier);
            return;
        }
        // The same rebuild rule as for attack heroes: either copy being empty triggers a full
        // respawn.
        if (HeroCtrl.Instance.Soldiers_Attack.Count == 0 || Soldiers_Attack.Count == 0)
        {
            // 移除之前的student
            Soldiers_Attack.Clear();
               Common.Helper.DestroyChildren(Formation_soldier);

               for (int i = 0; i < SoldierPrefabNames.Count; i++)
               {
                   string path = GameGlobal.PrefabPath_Sd_Attack + SoldierPrefabNames[i] + "attack";
                   // Any failure while loading, instantiating or binding is rethrown as a new
                   // Exception that carries only the resource path.
                   try
                   {
                       GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(path));
                       Common.Helper.Bind(Formation_soldier.transform, go, false);
                       go.transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min, PosX_Max), UnityEngine.Random.Range(PosY_Min, PosY_Max));
                       Soldiers_Attack.Add(go);
                   }
                   catch
                   {
                       throw new Exception("Path = " + path);
                   }
               }
               // Mirrored so HeroCtrl sees the same objects.
               HeroCtrl.Instance.Soldiers_Attack.Clear();
               HeroCtrl.Instance.Soldiers_Attack.AddRange(Soldiers_Attack);
        }else{
            for (int i = 0; i < Soldiers_Attack.Count; i++)
            {
                Soldiers_Attack[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(PosX_Min, PosX_Max), UnityEngine.Random.Range(PosY_Min, PosY_Max));
            }
        }
    }
}

[Serializable]
public class FormationConfig
{
    public int ID;
    public int Num;
}
