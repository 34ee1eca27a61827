/*
 * Loads five config text assets from Resources once per run. Each asset is pushed to
 * ConfigParserManager with its parser and path. A single LoadAllFiles call then parses them all
 * and any accumulated error text is logged.
 */
using UnityEngine;
using System.IO;
using Common;


public static class ConfigParser
{
    /// <summary>
    /// Set after the first LoadAll, even if errors were logged, so later calls return at once and a
    /// failed load is not retried.
    /// </summary>
    private static bool bIsLoad = false;

    public static void LoadAll()
    {
        if (bIsLoad)
        {
            return;
        }

        // If an asset is missing, the as-cast yields null and reading .text throws before any
        // parsing begins.
        TextAsset ta = Resources.Load("Data/CityInfo_GuaJi", typeof(TextAsset)) as TextAsset;
        ConfigParserManager.Push(new CityParser(), new StringReader(ta.text), "Data/CityInfo_GuaJi");
        TextAsset ta2 = Resources.Load("Data/QuartermasterInfo_GuaJi", typeof(TextAsset)) as TextAsset;
        ConfigParserManager.Push(new QuartarmasterParser(), new StringReader(ta2.text), "Data/QuartermasterInfo_GuaJi");
        TextAsset ta3 = Resources.Load("Data/SoldiersInfo_GuaJi", typeof(TextAsset)) as TextAsset;
        ConfigParserManager.Push(new SoldierParser(), new StringReader(ta3.text), "Data/SoldiersInfo_GuaJi");
        TextAsset ta4 = Resources.Load("Data/BubbleInfo_GuaJi", typeof(TextAsset)) as TextAsset;
        ConfigParserManager.Push(new BubbleParser(), new StringReader(ta4.text), "Data/BubbleInfo_GuaJi");
        TextAsset ta5 = Resources.Load("Data/SoldierPrefabInfo") as TextAsset;
        ConfigParserManager.Push(new SoldierPrefabInfoParser(), new StringReader(ta5.text), "Data/SoldierPrefabInfo");

        // Parsing happens only here, after all five pushes, so every parser's static Infos is
        // filled by the time LoadAll returns.
        ConfigParserManager.LoadAllFiles();
        if (ConfigParserManager.ErrorStr != string.Empty)
        {
            Debug.LogError(ConfigParserManager.ErrorStr);
        }

        bIsLoad = true;
    }
}
