/*
 * Plain data record for one sub-city: gate HP, kill count, map name and Msd prefab names, of which
 * EnemyPosCtrl reads Msd_1 and Msd_2.
 */
using Common;
using static Config;

public class CityInfo : IData
{
    public float HP; //城门血量
    public uint AddMoney_1;

    public string HP_Str = string.Empty;
    public uint DeadNum; //杀敌数
    public string CityMap = string.Empty;
    public string Msd_1 = string.Empty;
    public string Msd_2 = string.Empty;
    public string Msd_3 = string.Empty; //捷径
}
