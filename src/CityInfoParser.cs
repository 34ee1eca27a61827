/*
 * Parses city config rows into CityDef records kept in the static Infos dictionary, keyed by the
 * row's leading ID. Each ReadOneLine call consumes one row's columns in a fixed order through the
 * base-class readers: ID, name, description, three CityInfo stages, three boss strings and a money
 * value. The first row seen for an ID is kept. OnReset empties the dictionary.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;

public class CityDef : IData
{
    public int CityDefID;
    public string CityName = string.Empty;
    public string Desc = string.Empty;
    public List<CityInfo> CityInfoList = new List<CityInfo>();
    public string Boss_1 = string.Empty;
    public string Boss_2 = string.Empty;
    public string Boss_3 = string.Empty;
    public uint AddMoney_2;
}

public class CityParser : ConfigParserBase
{
    public static Dictionary<int, CityDef> Infos = new Dictionary<int, CityDef>();

    public override void ReadOneLine()
    {
        CityDef ret = new CityDef();

        ret.CityDefID = ReadNumber();
        ret.CityName = ReadString();
        ret.Desc = ReadString();
        // Each city row holds exactly three stages. The first two read seven columns each and the
        // third reads eight, so a full row is 3 + 7 + 7 + 8 + 4 = 29 columns.
        for (int i = 0; i < 3; ++i)
        {
            CityInfo store = new CityInfo();
            store.HP = ReadFloat();
            store.HP_Str = ReadString();
            store.AddMoney_1 = ReadUNumber();
            store.CityMap = ReadString();
            store.DeadNum = ReadUNumber();
            store.Msd_1 = ReadString();
            store.Msd_2 = ReadString();
            // Only the third stage reads Msd_3, which keeps the next reads aligned with the boss
            // columns.
            if (i == 2)
            {
                store.Msd_3 = ReadString();
            }
            // add 
            ret.CityInfoList.Add(store);
        }

        ret.Boss_1 = ReadString();
        ret.Boss_2 = ReadString();
        ret.Boss_3 = ReadString();
        ret.AddMoney_2 = ReadUNumber();

        // A repeated ID is still read to the end of its row before being dropped, so the earlier
        // row wins.
        if (Infos.ContainsKey(ret.CityDefID))
        {
            return;
        }

        Infos[ret.CityDefID] = ret;
    }

    public override void OnReset()
    {
        Infos.Clear();
    }
}
