/*
 * Three parsers fill static dictionaries from config rows. Quartermaster and soldier rows are
 * keyed by the level in their first column, and each reads five sub-entries whose column layout
 * depends on position. Soldier prefab rows have no key column and instead get sequential IDs. For
 * any key, the first row wins, and OnReset empties the dictionary.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class QuartarmasterInfo : IData
{
    public float GradeUpCost;
    public string GradeUpCost_Str = string.Empty;
    public float Attack;
    public string Attack_Star = string.Empty;
    public int SurivalRate;
    public float AttackPercentPlus;

}

public class QuartarmasterDef : IData
{
    public int Level;
    public List<QuartarmasterInfo> QuartarmasterList = new List<QuartarmasterInfo>();
}

public class QuartarmasterParser : ConfigParserBase
{
    public static Dictionary<int, QuartarmasterDef> Infos = new Dictionary<int, QuartarmasterDef>();

    public override void ReadOneLine()
    {
        QuartarmasterDef ret = new QuartarmasterDef();

        ret.Level = ReadNumber();
        // Entry 0 reads attack, attack string and cost. Entry 1 reads survival rate and cost.
        // Entries 2 to 4 read attack percent and cost. A row is therefore 1 + 4 + 3 + 3 × 3 = 17
        // columns.
        for (int i = 0; i < 5; ++i)
        {
            QuartarmasterInfo store = new QuartarmasterInfo();
            if (i == 0)
            {
                store.Attack = ReadFloat();
                store.Attack_Star = ReadString();
                store.GradeUpCost = ReadFloat();
                store.GradeUpCost_Str = ReadString();
            }
            else if (i == 1)
            {
                store.SurivalRate = ReadNumber();
                store.GradeUpCost = ReadFloat();
                store.GradeUpCost_Str = ReadString();
            }
            else
            {
                store.AttackPercentPlus = ReadFloat();
                store.GradeUpCost = ReadFloat();
                store.GradeUpCost_Str = ReadString();
            }
            ret.QuartarmasterList.Add(store);
        }

        // A duplicate level is still read to the end of its row before being dropped.
        if (Infos.ContainsKey(ret.Level))
        {
            return;
        }
        Infos[ret.Level] = ret;
    }

    public override void OnReset()
    {
        Infos.Clear();
    }

}

public class SoldierInfo : IData
{
    public float Attack;
    /// <summary>
    /// Entries 1 to 4 never read this, so they keep "0".
    /// </summary>
    public string Attack_Str = "0";
    public float GradeUpCost;
    public string GradeUpCost_Str = "0";
    public int SoldierNum_Plus;

}

public class SoldierDef : IData
{
    public int Level;
    public List<SoldierInfo> SoldierList = new List<SoldierInfo>();
}

public class SoldierParser : ConfigParserBase
{
    public static Dictionary<int, SoldierDef> Infos = new Dictionary<int, SoldierDef>();

    public override void ReadOneLine()
    {
        SoldierDef ret = new SoldierDef();

        ret.Level = ReadNumber();
        // Entry 0 reads attack and cost. Entries 1 to 4 read soldier-count bonus and cost, making
        // 1 + 4 + 4 × 3 = 17 columns.
        for (int i = 0; i < 5; ++i)
        {
            SoldierInfo store = new SoldierInfo();
            if (i == 0)
            {
                store.Attack = ReadFloat();
                store.Attack_Str = ReadString();
                store.GradeUpCost = ReadFloat();
                store.GradeUpCost_Str = ReadString();
            }
            else
            {
                store.SoldierNum_Plus = ReadNumber();
                store.GradeUpCost = ReadFloat();
                store.GradeUpCost_Str = ReadString();
            }
            ret.SoldierList.Add(store);
        }

        if (Infos.ContainsKey(ret.Level))
        {
            return;
        }
        Infos[ret.Level] = ret;
    }

    public override void OnReset()
    {
        Infos.Clear();
    }
}

public class SoldierPrefabDef : IData
{
    public int ID;
    /// <summary>
    /// Indexed by soldier level minus one in FormationEdit.SetupPrefabName.
    /// </summary>
    public string[] Names = new string[5];
}

public class SoldierPrefabInfoParser : ConfigParserBase
{
    public static Dictionary<int, SoldierPrefabDef> Infos = new Dictionary<int, SoldierPrefabDef>();
    /// <summary>
    /// Starts at -1 so the first row gets ID 0. OnReset leaves it unchanged, so numbering continues
    /// after a reset.
    /// </summary>
    private int ID = -1;

    public override void ReadOneLine()
    {
        SoldierPrefabDef ret = new SoldierPrefabDef();
        ID++;
        ret.ID = ID;
        for (int i = 0; i < ret.Names.Length; ++i)
        {
            ret.Names[i] = ReadString();
        }

        if (Infos.ContainsKey(ret.ID))
        {
            return;
        }
        Infos[ret.ID] = ret;
    }

    public override void OnReset()
    {
        Infos.Clear();
    }
}
