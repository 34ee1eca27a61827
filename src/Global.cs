/*
 * Static client state: the XML client config, room and login flags, an action manager and the game
 * type tag. Send wraps a packet in a PK_JsonPack envelope and hands the JSON string to the scene's
 * GameCtrl. callAndroidJava calls a named method on the current Android activity.
 */
using System;
using UnityEngine;
using Common;

using System.Xml.Serialization;
using System.IO;
using Newtonsoft.Json;

public static class Global
{
    public static ClientConfig Config = null;
    public static int RoomID = 0;
    public static bool IsLogin = false;

    public static Common.ActionManager actionManager = new Common.ActionManager();

    public static string GameType = "ARPG";

    public static void LoadConfig()
    {
        // The config loads from a Resources asset named ClientConfig; if it is absent, textAsset
        // is null and reading .text throws.
        TextAsset textAsset = (TextAsset)Resources.Load("ClientConfig", typeof(TextAsset));//加载配置文件   //<ClientConfig> //配置的判断
        XmlSerializer deserializer = new XmlSerializer(typeof(ClientConfig));
        StringReader reader = new StringReader(textAsset.text);
        Config = (ClientConfig)deserializer.Deserialize(reader);
    }

    //外部调用发送
    public static void Send(IPacket packet, bool IsCreateUI = true)
    {
        // SetPackType runs before packet.type is copied, so the envelope carries the type as it
        // stands after that call.
        PackTool.SetPackType(packet);
        PK_JsonPack pk = new PK_JsonPack();
        pk.type = packet.type;//类型 
        pk.GameType = Global.GameType;
        pk.JsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(packet);//这个是键值对 JsonStr -> packet (MSG_PACK_TEST)
        // The packet is serialized twice: its JSON becomes the string JsonStr, which then appears
        // escaped inside the outer message.
        string msg = Newtonsoft.Json.JsonConvert.SerializeObject(pk);//打包后的一条消息  由(type，packet，token)组成 

        // GameCtrl is searched for on every send.
        UnityEngine.Object.FindObjectOfType<GameCtrl>().Send(msg);
    }

    public static void callAndroidJava(string methodName, params object[] args)
    {
        // The using blocks release both Java references after the call. The log line runs only if
        // the call does not throw.
        using (AndroidJavaClass Ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject AjoPlayer = Ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            AjoPlayer.Call(methodName, args);
        Debug.Log(methodName + " Called");
    }
}
