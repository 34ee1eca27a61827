using System.Collections.Generic;

/// <summary>
/// One entry of the server list: the address GameCtrl.Send uses when PlayerPrefs holds
/// "serverIndex".
/// </summary>
public class ServerListDef
{
    public string LinkIP;
}

public class ServerListParser
{
    public static List<ServerListDef> ServerListDefInfos = new List<ServerListDef>();
}
