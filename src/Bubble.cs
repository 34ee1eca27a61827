/*
 * Holds bubble text records read from config, keyed by ID in a static table that persists across
 * parser instances until OnReset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleDef : Common.IData
{
    public int ID;
    public string Des = string.Empty;

}

public class BubbleParser : Common.ConfigParserBase
{
    public static Dictionary<int, BubbleDef> Infos = new Dictionary<int, BubbleDef>();

    public override void ReadOneLine()
    {
        BubbleDef tempDef = new BubbleDef();

        // Fields are read in the order number, then string; when an ID repeats, the first
        // definition is kept and later ones are dropped.
        tempDef.ID = ReadNumber();
        tempDef.Des = ReadString();


        if (Infos.ContainsKey(tempDef.ID))
        {
            return;
        }

        Infos[tempDef.ID] = tempDef;
    }

    public override void OnReset()
    {
        Infos.Clear();
    }
}
