/*
 * Forwards each received packet to PackTool.recvFunc.CallRecvFunc for dispatch; RegRecvFuncs and
 * AnalyticsEvent_CMD have empty bodies.
 */
using Common;
using UnityEngine;
using Newtonsoft.Json;

public class Game_RecvState
{
    public static void RegRecvFuncs()
    {
    }

    public static void OnRecvPacket(IPacket packet)
    {
        PackTool.recvFunc.CallRecvFunc(packet);
    }

    private static void AnalyticsEvent_CMD(IPacket packet)
    {

    }




}
