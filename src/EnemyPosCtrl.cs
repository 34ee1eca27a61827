/*
 * Fills Msd_Obj with two groups of 12 Msd objects for the current city and sub-city, scattered at
 * random local positions. SetUpEnemy reads the two prefab names from CityParser.Infos and destroys
 * previous children. It then instantiates each group from PrefabPath_M_Sd_Move plus the name plus
 * "_move" and keeps references in Msd_1 and Msd_2. FormMsdStation builds the groups on first use
 * and afterwards only re-scatters them. Instance finds the component on UI Root.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Msd集合坐标控制
/// </summary>
public class EnemyPosCtrl : MonoBehaviour
{
    private static EnemyPosCtrl instance;
    public GameObject Msd_Obj;

    private float PosX_Min = 0.75f;
    private float PosX_Max = 1.9f;
    private float PosY_Min = -1.05f;
    private float PosY_Max = -0.2f;

    string Msd_Str_1 = string.Empty;
    string Msd_Str_2 = string.Empty;

    List<GameObject> Msd_1 = new List<GameObject>();
    List<GameObject> Msd_2 = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        if (GameGlobal.curPlayer.Role_State == RoleState.Victory)
        {
            return;
        }
    }

    public void SetUpEnemy()
    {
        //城市信息
        if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
        {
            // A city ID missing from CityParser.Infos leaves the existing objects untouched.
            return;
        }

        CityDef tCity = CityParser.Infos[GameGlobal.curPlayer.CityID];
        // SubCityID is used directly as the index into the city's CityInfoList.
        CityInfo tCity_Info = tCity.CityInfoList[GameGlobal.curPlayer.SubCityID];

        //Msd预制体名称
        Msd_Str_1 = tCity_Info.Msd_1;
        Msd_Str_2 = tCity_Info.Msd_2;

        //重置集合
        Msd_1.Clear();
        Msd_2.Clear();

        // Old objects are destroyed before the new 24 are created, so repeated calls do not stack
        // groups.
        Common.Helper.DestroyChildren(Msd_Obj);


        //随机生成Msd预制体  每个模块12个
        for (int i = 0; i < 12; i++)
        {
            // Example: a name "A" loads PrefabPath_M_Sd_Move + "A_move". Positions fall in x 0.75
            // to 1.9 and y -1.05 to -0.2, local to Msd_Obj.
            GameObject tGo = Instantiate(Resources.Load(GameGlobal.PrefabPath_M_Sd_Move + Msd_Str_1 + "_move")) as GameObject;
            Common.Helper.Bind(Msd_Obj.transform, tGo, false);
            tGo.transform.localPosition = new Vector3(Random.Range(PosX_Min, PosX_Max), Random.Range(PosY_Min, PosY_Max));
            // A 180 degree turn about Y mirrors each object so it faces the other way.
            tGo.transform.localEulerAngles = new Vector3(0, 180, 0);

            Msd_1.Add(tGo);

            tGo = null;
        }

        for (int i = 0; i < 12; i++)
        {
            GameObject tGo = Instantiate(Resources.Load(GameGlobal.PrefabPath_M_Sd_Move + Msd_Str_2 + "_move")) as GameObject;
            Common.Helper.Bind(Msd_Obj.transform, tGo, false);
            tGo.transform.localPosition = new Vector3(Random.Range(PosX_Min, PosX_Max), Random.Range(PosY_Min, PosY_Max));
            tGo.transform.localEulerAngles = new Vector3(0, 180, 0);

            Msd_2.Add(tGo);

            tGo = null;
        }

        tCity = null;
        tCity_Info = null;

        // Forces a full, blocking garbage collection after each setup.
        System.GC.Collect(); //垃圾回收
    }

    //形成Msd时间 非怪物数量变化
    public void FormMsdStation()
    {
        // An empty Msd_1 means nothing has been built yet, so the first call creates the groups.
        // Later calls only move the existing objects and keep their prefabs, even if the city has
        // changed.
        if (Msd_1.Count == 0) //避免第一次进入出现''的情况
        {
            SetUpEnemy(); //设置
        }
        else
        {
            for (int i = 0; i < Msd_1.Count; i++)
            {
                Msd_1[i].transform.localPosition = new Vector3(Random.Range(PosX_Min, PosX_Max), Random.Range(PosY_Min, PosY_Max));
            }

            for (int i = 0; i < Msd_2.Count; i++)
            {
                Msd_2[i].transform.localPosition = new Vector3(Random.Range(PosX_Min, PosX_Max), Random.Range(PosY_Min, PosY_Max));
            }
        }


    }

    public static EnemyPosCtrl Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject tGo = GameObject.Find("UI Root");
                if (tGo != null)
                {
                    // This returns null when UI Root or the component is missing; the lookup is
                    // retried on the next access.
                    instance = tGo.GetComponent<EnemyPosCtrl>();
                }

            }
            return instance;
        }
    }
}
