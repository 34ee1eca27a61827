namespace Common
{
    /// <summary>
    /// 网络包类型
    /// </summary>
    public enum PacketType
    {
        /// <summary>
        /// 测试数据包
        /// </summary>
        Test = 0,

        /// <summary>
        /// 逻辑服务器1
        /// </summary>
        LogicServerBegin_0 = 1,

        /// <summary>
        /// 修改体力
        /// </summary>
        ChangeVIT_CMD = 2,

        /// <summary>
        /// 异常协议
        /// </summary>
        Error_CMD = 3,

        /// <summary>
        /// 全服广播消息
        /// </summary>
        Global_CMD = 4,

        /// <summary>
        /// 获取服务器时间
        /// </summary>
        GetServerTime_CMD = 5,

        /// <summary>
        /// 统计事件
        /// </summary>
        AnalyticsEvent_CMD = 6,

        /// <summary>
        /// 逻辑服务器1
        /// </summary>
        LogicServerEnd_0 = 7,

        #region 宠物龙骑士协议

        /// <summary>
        /// 逻辑服务器1
        /// </summary>
        LogicServerBegin_1 = 501,

        /// <summary>
        /// 注册-1次
        /// </summary>
        Reg_1_SYN = 502,

        /// <summary>
        /// 注册-1次
        /// </summary>
        Reg_1_ACK = 503,

        /// <summary>
        /// 注册-2次
        /// </summary>
        Reg_2_SYN = 504,

        /// <summary>
        /// 注册-2次
        /// </summary>
        Reg_2_ACK = 505,

        /// <summary>
        /// 登陆服务器
        /// </summary>
        Login_SYN = 506,

        /// <summary>
        /// 登陆服务器
        /// </summary>
        Login_ACK = 507,

        /// <summary>
        /// 重新登陆服务器
        /// </summary>
        ReLogin_SYN = 508,

        /// <summary>
        /// 重新登陆服务器
        /// </summary>
        ReLogin_ACK = 509,

        /// <summary>
        /// 改变角色装备
        /// </summary>
        LoadItem_CMD = 510,

        /// <summary>
        /// 改变角色装备
        /// </summary>
        LoadMachine_CMD = 511,

        /// <summary>
        /// 结束加载角色数据
        /// </summary>
        EndLoadPlayerData_CMD = 512,

        /// <summary>
        /// 使用物品
        /// </summary>
        ItemUse_SYN = 513,

        /// <summary>
        /// 出售物品
        /// </summary>
        ItemSell_CMD = 514,

        /// <summary>
        /// 丢弃物品
        /// </summary>
        ItemLose_CMD = 515,

        /// <summary>
        /// 装备物品
        /// </summary>
        ItemEquip_CMD = 516,

        /// <summary>
        /// 替换装备
        /// </summary>
        ItemEquipSwap_CMD = 517,

        /// <summary>
        /// 分解物品
        /// </summary>
        ItemAnalyze_CMD = 518,

        /// <summary>
        /// 锻造
        /// </summary>
        ItemSmeltUp_CMD = 519,

        /// <summary>
        /// 完成锻造
        /// </summary>
        ItemSmeltUpFinish_CMD = 520,

        /// <summary>
        /// 赠送物品
        /// </summary>
        ItemGive_CMD = 521,

        /// <summary>
        /// 金钱改变
        /// </summary>
        MoneyChange_CMD = 522,

        /// <summary>
        /// 赠送玩家物品
        /// </summary>
        GivePlayer_CMD = 523,

        /// <summary>
        /// 更新成就
        /// </summary>
        UpdateAchievement_CMD = 524,

        /// <summary>
        /// 选择成就
        /// </summary>
        SelectAchievement_SYN = 525,

        /// <summary>
        /// 选择成就
        /// </summary>
        SelectAchievement_ACK = 526,

        /// <summary>
        /// 领取成就
        /// </summary>
        GetAchievementRewards_CMD = 527,

        /// <summary>
        /// 可以吃体力蟠桃
        /// </summary>
        CanEatPeach_CMD = 528,

        /// <summary>
        /// 吃体力蟠桃
        /// </summary>
        EatPeach_CMD = 529,

        /// <summary>
        /// 获取神秘商店
        /// </summary>
        GetSecretShop_SYN = 530,

        /// <summary>
        /// 获取神秘商店
        /// </summary>
        GetSecretShop_ACK = 531,

        /// <summary>
        /// 设计图升级
        /// </summary>
        PlanLevelBuy_CMD = 532,

        /// <summary>
        /// 许下心愿
        /// </summary>
        PlayTree_CMD = 533,

        /// <summary>
        /// 翻牌子
        /// </summary>
        Activity_GetCard_CMD = 534,

        /// <summary>
        /// 获取翻牌子排行榜
        /// </summary>
        CardTime_RankingList_CMD = 535,

        /// <summary>
        /// 获取竞技场荣誉值、金钱、体力增加值
        /// </summary>
        Activity_GetExpMoneyVIT_AddNum_CMD = 536,

        #region　　　好友系统

        /// <summary>
        /// 增加好友
        /// </summary>
        AddFriend_SYN = 537,

        /// <summary>
        /// 删除好友
        /// </summary>
        DelFriend_SYN = 538,

        /// <summary>
        /// 查询好友
        /// </summary>
        SelectFriend_SYN = 539,

        /// <summary>
        /// 查询好友
        /// </summary>
        SelectFriend_ACK = 540,

        /// <summary>
        /// 搜索好友
        /// </summary>
        SerchFriend_SYN = 541,

        /// <summary>
        /// 搜索好友
        /// </summary>
        SerchFriend_ACK = 542,

        /// <summary>
        /// 查询好友(中心)
        /// </summary>
        SelectFriendCenter_SYN = 543,

        /// <summary>
        /// 查询好友(中心)
        /// </summary>
        SelectFriendCenter_ACK = 544,

        #endregion

        #region　　　邮件系统

        /// <summary>
        /// 发送邮件
        /// </summary>
        MailSend_SYN = 545,

        /// <summary>
        /// 发送邮件
        /// </summary>
        MailSend_ACK = 546,

        /// <summary>
        /// 阅读邮件
        /// </summary>
        ReadMail_CMD = 547,

        /// <summary>
        /// 获取邮件物品
        /// </summary>
        GetMail_CMD = 548,

        /// <summary>
        /// 删除邮件
        /// </summary>
        DelMail_CMD = 549,

        /// <summary>
        /// 查询邮件
        /// </summary>
        SelectMail_SYN = 550,

        /// <summary>
        /// 查询邮件
        /// </summary>
        SelectMail_ACK = 551,

        /// <summary>
        /// 神秘商店购买
        /// </summary>
        Buy_SYN = 552,

        /// <summary>
        /// 神秘商店购买
        /// </summary>
        Buy_ACK = 553,

        #endregion

        /// <summary>
        /// 物品合成
        /// </summary>
        ItemCompose_SYN = 554,

        /// <summary>
        /// 物品合成
        /// </summary>
        ItemCompose_ACK = 555,

        /// <summary>
        /// 物品升级
        /// </summary>
        ItemLevelUp_CMD = 556,

        /// <summary>
        /// 英雄进阶
        /// </summary>
        ItemPhaseUp_CMD = 557,

        #region　　　物品镶嵌系统

        /// <summary>
        /// 物品镶嵌
        /// </summary>
        ItemInlay_SYN = 558,

        /// <summary>
        /// 物品镶嵌
        /// </summary>
        ItemInlay_ACK = 559,

        /// <summary>
        /// 领悟突破
        /// </summary>
        UnderstandBreachUp_CMD = 560,

        /// <summary>
        /// 突飞
        /// </summary>
        BreachUp_CMD = 561,

        #endregion

        #region　　　PVE战斗系统

        /// <summary>
        /// 进入战斗 （单人PVE）
        /// </summary>
        PVE_BattleEnter_SYN = 562,

        /// <summary>
        /// 进入战斗 （单人PVE）
        /// </summary>
        PVE_BattleEnter_ACK = 563,

        /// <summary>
        /// 完成战斗
        /// </summary>
        BattleFinish_SYN = 564,

        /// <summary>
        /// 完成战斗
        /// </summary>
        BattleFinish_ACK = 565,

        /// <summary>
        /// 完成战斗(快速)
        /// </summary>
        BattleFinish_Quick_SYN = 566,

        /// <summary>
        /// 完成战斗(快速)
        /// </summary>
        BattleFinish_Quick_ACK = 567,

        #endregion

        #region　　　离线PVP战斗系统

        /// <summary>
        /// 强制退出战斗
        /// </summary>
        PVP_UnLine_SYN = 568,

        /// <summary>
        /// 强制退出战斗
        /// </summary>
        PVP_UnLine_ACK = 569,

        /// <summary>
        /// 闯关杀怪领奖
        /// </summary>
        BattleTesting_GetReward_CMD = 570,

        /// <summary>
        /// 选择致敬对象
        /// </summary>
        SelectUnLineSports_SYN = 571,

        /// <summary>
        /// 选择致敬对象
        /// </summary>
        SelectUnLineSports_ACK = 572,

        /// <summary>
        /// 离线PVP战斗开始
        /// </summary>
        PVP_UnLineSports_BattleBegin_SYN = 573,

        /// <summary>
        /// 离线PVP战斗开始
        /// </summary>
        PVP_UnLineSports_BattleBegin_ACK = 574,

        /// <summary>
        /// 离线PVP战斗结束
        /// </summary>
        PVP_UnLineSports_BattleFinish_SYN = 575,

        /// <summary>
        /// 离线PVP战斗结束
        /// </summary>
        PVP_UnLineSports_BattleFinish_ACK = 576,

        #endregion

        /// <summary>
        /// 新手教程
        /// </summary>
        NewPlayerTeach_CMD = 577,

        #region　　　多人PVE战斗系统（英雄突袭）

        /// <summary>
        /// 选择守塔对象列表
        /// </summary>
        BattleSnatchSelect_SYN = 578,

        /// <summary>
        /// 选择守塔对象列表
        /// </summary>
        BattleSnatchSelect_ACK = 579,

        /// <summary>
        /// 选择守塔对象战斗
        /// </summary>
        BattleSnatchFinish_SYN = 580,

        /// <summary>
        /// 选择守塔对象战斗
        /// </summary>
        BattleSnatchFinish_ACK = 581,

        #endregion

        #region　　　多人PVE战斗系统（战场）

        /// <summary>
        /// 进入战斗 （战场服务器）
        /// </summary>
        BattleEnter_SYN = 582,

        /// <summary>
        /// 进入战斗 （战场服务器）
        /// </summary>
        BattleEnter_ACK = 583,

        /// <summary>
        /// 退出战斗 （战场服务器）
        /// </summary>
        BattleLeave_CMD = 584,

        /// <summary>
        /// 战斗准备完毕 （战场服务器）
        /// </summary>
        BattleReady_CMD = 585,

        #endregion

        #region　　　队伍系统

        /// <summary>
        /// 创建队伍
        /// </summary>
        CreateTeam_SYN = 586,

        /// <summary>
        /// 创建队伍
        /// </summary>
        CreateTeam_ACK = 587,

        /// <summary>
        /// 编辑队伍人员
        /// </summary>
        EditTeam_CMD = 588,

        /// <summary>
        /// 切换队伍
        /// </summary>
        ChangeSelectTeam_SYN = 589,

        /// <summary>
        /// 切换队伍
        /// </summary>
        ChangeSelectTeam_ACK = 590,

        /// <summary>
        /// 解散队伍
        /// </summary>
        DismissTeam_SYN = 591,

        /// <summary>
        /// 解散队伍
        /// </summary>
        DismissTeam_ACK = 592,

        #endregion

        /// <summary>
        /// GM命令
        /// </summary>
        GM_SYN = 593,

        /// <summary>
        /// GM命令
        /// </summary>
        GM_ACK = 594,

        /// <summary>
        /// 给单位加点
        /// </summary>
        AddPoint_CMD = 595,

        /// <summary>
        /// 修改昵称
        /// </summary>
        ChangeName_SYN = 596,

        /// <summary>
        /// 修改昵称
        /// </summary>
        ChangeName_ACK = 597,

        /// <summary>
        /// 使用打死怪兽的经验物品
        /// </summary>
        UseExpItem_CMD = 598,

        #region　　　翻牌子

        /// <summary>
        /// 翻牌子获取元素
        /// </summary>
        CardGet_SYN = 599,

        /// <summary>
        /// 翻牌子获取元素
        /// </summary>
        CardGet_ACK = 600,

        #endregion

        #region　　　工会系统

        /// <summary>
        /// 创建工会
        /// </summary>
        GuildCreate_SYN = 601,

        /// <summary>
        /// 创建工会
        /// </summary>
        GuildCreate_ACK = 602,

        /// <summary>
        /// 查询工会
        /// </summary>
        GuildSelect_SYN = 603,

        /// <summary>
        /// 查询工会
        /// </summary>
        GuildSelect_ACK = 604,

        /// <summary>
        /// 申请加入工会
        /// </summary>
        GuildJoinMember_CMD = 605,

        /// <summary>
        /// 邀请加入工会
        /// </summary>
        GuildInviteMember_CMD = 606,

        /// <summary>
        /// 踢出公会
        /// </summary>
        GuildKickMember_CMD = 607,

        /// <summary>
        /// 解散公会
        /// </summary>
        GuildDismiss_CMD = 608,

        /// <summary>
        /// 修改公告
        /// </summary>
        GuildChangeNotice_CMD = 609,

        /// <summary>
        /// 修改宣言
        /// </summary>
        GuildChangeDec_CMD = 610,

        /// <summary>
        /// 修改会长权限限制
        /// </summary>
        GuildChangeLimitPower_CMD = 611,

        /// <summary>
        /// 修改公会成员职位
        /// </summary>
        GuildChangeMemberType_CMD = 612,

        /// <summary>
        /// 捐献经验
        /// </summary>
        GuildAddExp_CMD = 613,

        /// <summary>
        /// 工会查询
        /// </summary>
        GuildSerch_CMD = 614,

        /// <summary>
        /// 退会
        /// </summary>
        GuildExit_CMD = 615,

        #endregion

        /// <summary>
        /// 签名
        /// </summary>
        SignWrite_CMD = 616,

        /// <summary>
        /// 刷新排行榜
        /// </summary>
        RankingSelect_CMD = 617,

        #region　　　聊天系统

        /// <summary>
        /// 聊天
        /// </summary>
        Chat = 618,

        #endregion

        /// <summary>
        /// 主动退出
        /// </summary>
        Exit_CMD = 619,
        /// <summary>
        /// 角色退出游戏
        /// </summary>
        Exit_Logic_CMD = 620,

        /// <summary>
        /// UDP 测试
        /// </summary>
        UDP_Test_CMD = 621,

        #region　　　夺宝系统

        /// <summary>
        ///更新玩家夺宝
        /// </summary>
        Ore_UpdateDate_CMD = 622,

        /// <summary>
        ///查询玩家夺宝列表
        /// </summary>
        Ore_GetAll_SYN = 623,

        /// <summary>
        ///查询玩家夺宝
        /// </summary>
        Ore_SelectOther_SYN = 624,

        /// <summary>
        ///查询玩家夺宝
        /// </summary>
        Ore_SelectOther_ACK = 625,

        /// <summary>
        ///领取夺宝
        /// </summary>
        Ore_SelectClear_CMD = 626,

        /// <summary>
        ///夺宝时检测
        /// </summary>
        Ore_SnatchCheck_CMD = 627,

        /// <summary>
        ///夺宝结束
        /// </summary>
        Ore_SnatchFinish_SYN = 628,

        /// <summary>
        ///夺宝结束
        /// </summary>
        Ore_SnatchFinish_ACK = 629,
        /// <summary>
        ///提升炼炉等级
        /// </summary>
        Ore_StoveLevelUp_SYN = 630,
        /// <summary>
        ///检测是否开启保护
        /// </summary>
        Ore_OpenProtected_CMD = 631,
        #endregion
        /// <summary>
        ///统一错误消息
        /// </summary>
        ErrorCMD = 632,

        /// <summary>
        /// These values are the numbers sent on the wire, so clients and servers must agree on them
        /// and existing values must not change. Each game's codes sit between its
        /// LogicServerBegin_n and LogicServerEnd_n markers.
        /// </summary>
        JsonPack = 633,

        /// <summary>
        /// 聊天记录
        /// </summary>
        ChatList = 634,

        /// <summary>
        /// 刷新月卡时间
        /// </summary>
        UpdateMonthCardTime_CMD = 635,

        /// <summary>
        /// 重置神秘商店
        /// </summary>
        ResetSecretShop_CMD = 636,

        /// <summary>
        /// 逻辑服务器2
        /// </summary>
        LogicServerEnd_1 = 637,

        #endregion

        #region 唐探协议
        /// <summary>
        /// 逻辑服务器2
        /// </summary>
        LogicServerBegin_2 = 1000,
        /// <summary>
        /// 登陆
        /// </summary>
        Login_Ship_SYN = 1001,
        /// <summary>
        /// 登陆
        /// </summary>
        Login_Ship_ACK = 1002,
        /// <summary>
        /// 建造飞船
        /// </summary>
        BuildShip_SYN = 1003,
        /// <summary>
        /// 建造飞船
        /// </summary>
        BuildShip_ACK = 1004,
        /// <summary>
        /// 编辑飞船
        /// </summary>
        EditShip_SYN = 1005,
        /// <summary>
        /// 编辑飞船
        /// </summary>
        EditShip_ACK = 1006,
        /// <summary>
        /// 逻辑服务器2
        /// </summary>
        LogicServerEnd_2 = 1007,

        #endregion

        #region 卡牌突袭协议
        /// <summary>
        /// 逻辑服务器2
        /// </summary>
        LogicServerBegin_3 = 2000,
        /// <summary>
        /// 登陆
        /// </summary>
        Login_SLG_SYN = 2001,
        /// <summary>
        /// 登陆
        /// </summary>
        Login_SLG_ACK = 2002,
        /// <summary>
        /// 编辑部队
        /// </summary>
        EditSoldier_SLG_CMD = 2003,
        /// <summary>
        /// 建造部队
        /// </summary>
        BuildSoldier_SLG_CMD = 2004,
        /// <summary>
        /// 检测建造于解散部队 (Error)
        /// </summary>
        CheckBuildSoldier_SLG_CMD = 2005,
        /// <summary>
        /// 金钱改变
        /// </summary>
        MoneyChange_SLG_CMD = 2006,
        /// <summary>
        /// 建造部队
        /// </summary>
        BuildArmy_SLG_CMD = 2007,
        /// <summary>
        /// 解散部队
        /// </summary>
        DismissArmy_SLG_CMD = 2008,
        /// <summary>
        /// 检查征服怪物都市的合法性
        /// </summary>
        AttackMonsterCityFinish_SLG_CMD = 2009,
        /// <summary>
        /// 战斗队伍死亡
        /// </summary>
        BattleTeamDead_SLG_CMD = 2010,
        /// <summary>
        /// 移动建筑
        /// </summary>
        BuildingMove_SLG_CMD = 2011,
        /// <summary>
        /// 翻牌子获取元素
        /// </summary>
        CardGet_SLG_SYN = 2012,
        /// <summary>
        /// 翻牌子获取元素
        /// </summary>
        CardGet_SLG_ACK = 2013,
        /// <summary>
        /// 建筑升级
        /// </summary>
        BuildingLevelUp_SLG_CMD = 2014,
        /// <summary>
        /// 检查建筑升级
        /// </summary>
        CheckBuildingLevelUp_SLG_CMD = 2015,
        /// <summary>
        /// 开启云促进生产力
        /// </summary>
        OpenCloud_SLG_CMD = 2016,
        /// <summary>
        /// 建筑获取资源
        /// </summary>
        BuildingGetResource_SLG_CMD = 2017,
        /// <summary>
        /// 建造科技
        /// </summary>
        TechnologyBuild_SLG_CMD = 2018,
        /// <summary>
        /// 检查建造科技
        /// </summary>
        CheckTechnologyBuild_SLG_CMD = 2019,
        /// <summary>
        /// 解雇武将
        /// </summary>
        DeleteWarrior_SLG_CMD = 2020,
        /// <summary>
        /// 建造建筑
        /// </summary>
        BuildBuilding_SLG_CMD = 2021,
        /// <summary>
        /// 保存新地图
        /// </summary>
        Editor_SaveCity_SLG_CMD = 2022,
        /// <summary>
        /// 切换地图
        /// </summary>
        Editor_SelectCity_SLG_CMD = 2023,

        /// <summary>
        /// 查看其他城市数据
        /// </summary>
        LookOtherCityData_SLG_CMD = 2024,
        /// <summary>
        /// 切换职业
        /// </summary>
        JobChange_SLG_CMD = 2025,
        /// <summary>
        /// 开启地图
        /// </summary>
        Adventure_Open_SLG_CMD = 2026,
        /// <summary>
        /// 副本开始
        /// </summary>
        Adventure_Begin_SLG_CMD = 2027,
        /// <summary>
        /// 选择副本关卡
        /// </summary>
        Adventure_Select_SLG_CMD = 2028,
        /// <summary>
        /// 直接返回城市
        /// </summary>
        Adventure_BackToCity_SLG_CMD = 2029,
        /// <summary>
        /// 赠送物品
        /// </summary>
        ItemGive_SLG_CMD = 2030,
        /// <summary>
        /// 重登城市请求 
        /// </summary>
        ResetCity_SLG_CMD = 2031,
        /// <summary>
        /// 检查是否可以加点
        /// </summary>
        BackPalace_CheckAddPoint_SLG_CMD = 2032,
        /// <summary>
        /// 宫女加技能
        /// </summary>
        BackPalace_AddNum_SLG_CMD = 2033,
        /// <summary>
        /// 后宫培养亲密度
        /// </summary>
        BackPalace_AddIntimate_SLG_CMD = 2034,
        /// <summary>
        /// 后宫进阶
        /// </summary>
        BackPalace_PhaseUp_SLG_CMD = 2035,
        /// <summary>
        /// 后宫移入城市
        /// </summary>
        BackPalace_MoveInCity_SLG_CMD = 2036,
        /// <summary>
        /// 获取服务器时间
        /// </summary>
        GetServerTime_SLG_CMD = 2037,
        /// <summary>
        /// 装备武将装备
        /// </summary>
        ItemEquip_SLG_CMD = 2038,
        /// <summary>
        /// 添加存钱罐
        /// </summary>
        MoneyCar_Add_SLG_CMD = 2039,
        /// <summary>
        /// 使用存钱罐
        /// </summary>
        MoneyCar_Check_SLG_CMD = 2040,
        /// <summary>
        /// 游戏内存检测
        /// </summary>
        InGame_Check_SLG_CMD = 2041,
        /// <summary>
        /// 移动部队
        /// </summary>
        ArmyMove_SLG_CMD = 2042,
        /// <summary>
        /// 检查是否可以攻击其他城市
        /// </summary>
        CanAttackOtherCity_SLG_CMD = 2043,
        /// <summary>
        /// 检查城市名字是否重复
        /// </summary>
        Reg_CityName_SLG_CMD = 2044,
        /// <summary>
        /// 领取成就
        /// </summary>
        GetAchievementRewards_SLG_CMD = 2045,
        /// <summary>
        /// 成就刷新
        /// </summary>
        UpdateAchievement_SLG_CMD = 2046,
        /// <summary>
        /// 模拟战斗检测
        /// </summary>
        ImitateAttack_SLG_CMD = 2047,
        /// <summary>
        /// 逻辑服务器2
        /// </summary>
        LogicServerEnd_3 = 2048,
        #endregion

		#region ARPG 英雄传说协议
		/// <summary>
		/// 逻辑服务器3
		/// </summary>
		LogicServerBegin_4 = 3000,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_ARPG_SYN = 3001,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_ARPG_ACK = 3002,
		/// <summary>
		/// 注册-1次
		/// </summary>
		Reg_1_ARPG_ACK = 3003,
		/// <summary>
		/// 注册-2次
		/// </summary>
		Reg_2_ARPG_SYN = 3004,
		/// <summary>
		/// 注册-2次
		/// </summary>
		Reg_2_ARPG_ACK = 3005,
		/// <summary>
		/// 装备合成 ARPG
		/// </summary>
		Compose_ARPG_CMD = 3006,
		/// <summary>
		/// 赠送物品 ARPG
		/// </summary>
		ItemGive_ARPG_CMD = 3007,
		/// <summary>
		/// 赠送玩家物品 ARPG
		/// </summary>
		GivePlayer_ARPG_CMD = 3008,
		/// <summary>
		/// 丢弃物品ARPG
		/// </summary>
		ItemLose_ARPG_CMD = 3009,
		/// <summary>
		/// 金钱改变 ARPG
		/// </summary>
		MoneyChange_ARPG_CMD = 3010,
		/// <summary>
		/// 统一错误消息 ARPG
		/// </summary>
		Error_ARPG_CMD = 3011,
		/// <summary>
		/// 物品装备，学习技能等等 ARPG
		/// </summary>
		ItemEquip_ARPG_CMD = 3012,
		/// <summary>
		/// 物品装备升级
		/// </summary>
		ItemLevelUp_ARPG_CMD = 3013,
		/// <summary>
		/// 物品装备升星
		/// </summary>
		ItemStarUp_ARPG_CMD = 3014,
		/// <summary>
		/// 武将使用经验道具
		/// </summary>
		MachineUseExpItem_ARPG_CMD = 3015,
		/// <summary>
		/// 武将升星 升阶
		/// </summary>
		Machine_StarUp_And_PhaseUp_ARPG_CMD = 3016,
		/// <summary>
		/// 增加技能点
		/// </summary>
		AddSkillPoint_ARPG_CMD = 3017,
		/// <summary>
		/// 武将技能 升级
		/// </summary>
		Machine_Skill_LevelUp_ARPG_CMD = 3018,
		/// <summary>
		/// GM命令 ARPG
		/// </summary>
		GM_ARPG_CMD = 3019,
		/// <summary>
		/// 编辑队伍 队形转换 换人等等 ARPG
		/// </summary>
		EditTeam_ARPG_CMD = 3020,
		/// <summary>
		/// 编辑快捷键
		/// </summary>
		EditQuickSkill_ARPG_CMD = 3021,
		/// <summary>
		/// 选择神器技能
		/// </summary>
		SelectArtifactItemIndex_ARPG_CMD = 3022,
		/// <summary>
		/// 镶嵌物品
		/// </summary>
		AddInlayItem_ARPG_CMD = 3023,
		/// <summary>
		/// 拆卸模具
		/// </summary>
		RemoveInlayItem_ARPG_CMD = 3024,
		/// <summary>
		/// 丢弃物品
		/// </summary>
		DropItem_ARPG_CMD = 3025,
		/// <summary>
		/// 购买物品
		/// </summary>
		Buy_ARPG_SYN = 3026,
		/// <summary>
		/// 购买物品
		/// </summary>
		Buy_ARPG_ACK = 3027,
		/// <summary>
		/// 新手教程 
		/// </summary>
		NewPlayerTeach_ARPG_CMD = 3028,
		/// <summary>
		/// 获取商店列表
		/// </summary>
		GetShopList_ARPG_CMD = 3029,
		/// <summary>
		/// 过了24点之后强制重置倒计时
		/// </summary>
		ResetShopTime_ARPG_CMD = 3030,
		/// <summary>
		/// 聊天
		/// </summary>
		Chat_ARPG_CMD = 3031,
		/// <summary>
		/// 聊天记录
		/// </summary>
		GetChatList_ARPG_CMD = 3032,
		/// <summary>
		/// 战斗完成
		/// </summary>
		BattleFinish_ARPG_CMD = 3033,
		/// <summary>
		/// 领取邮箱物品
		/// </summary>
		GetMail_ARPG_CMD = 3034,
		/// <summary>
		/// 删除邮箱物品
		/// </summary>
		DelMail_ARPG_CMD = 3035,
		/// <summary>
		/// 签名
		/// </summary>
		SignWrite_ARPG_CMD = 3036,
		/// <summary>
		/// 成就刷新 ARPG
		/// </summary>
		UpdateAchievement_ARPG_CMD = 3037,
		/// <summary>
		/// 领取成就 ARPG
		/// </summary>
		GetAchievementRewards_ARPG_CMD = 3038,
		/// <summary>
		/// 学习被动技能
		/// </summary>
		LearnPassiveSkill_ARPG_CMD = 3039,
		/// <summary>
		/// 出售物品
		/// </summary>
		ItemSell_ARPG_CMD = 3040,
		/// <summary>
		/// 战斗完成(快速战斗)
		/// </summary>
		BattleFinishQuick_ARPG_CMD = 3041,
		/// <summary>
		/// 完成任务
		/// </summary>
		FinishTask_ARPG_CMD = 3042,
		/// <summary>
		/// 使用特殊道具
		/// </summary>
		ItemUse_ARPG_CMD = 3043,
		/// <summary>
		/// 神庙插秧大师游戏结束
		/// </summary>
		TempleFinish_ARPG_CMD = 3044,
		/// <summary>
		/// 神庙插秧大师游戏结束
		/// </summary>
		TempleFinishQuick_ARPG_CMD = 3045,
		/// <summary>
		/// 开启服务器重置 悬赏时间Reset
		/// </summary>
		PostReward_OpenReset_ARPG_CMD = 3046,
		/// <summary>
		/// 悬赏任务接取
		/// </summary>
		PostReward_Accept_ARPG_CMD = 3047,
		/// <summary>
		/// 悬赏任务完成 并领取奖励
		/// </summary>
		PostReward_FinishGetReward_ARPG_CMD = 3048,
		/// <summary>
		/// 翻牌子获取元素
		/// </summary>
		CardGet_ARPG_SYN = 3049,
		/// <summary>
		/// 翻牌子获取元素
		/// </summary>
		CardGet_ARPG_ACK = 3050,
		/// <summary>
		/// 刷新排行榜
		/// </summary>
		RankingSelect_ARPG_CMD = 3051,
		/// <summary>
		/// 怪物经过爆了投石车
		/// </summary>
		AddExp_ARPG_CMD = 3052,
		/// <summary>
		/// 检查当前体力是否足够吃
		/// </summary>
		Activity_1_CanEat_ARPG_CMD = 3053,
		/// <summary>
		/// 活动1 吃 内经级蟠桃
		/// </summary>
		Activity_1_Eat_ARPG_CMD = 3054,
		/// <summary>
		/// 每日试炼重置
		/// </summary>
		Battle_ResetCount_ARPG_CMD = 3055,
		/// <summary>
		/// 检查当前体力是否足够扣
		/// </summary>
		CheckVIT_ARPG_CMD = 3056,
		/// <summary>
		/// 离线PVP 玩家自己选择要打谁
		/// </summary>
		UnLinePVP_Select_ARPG_SYN = 3057,
		/// <summary>
		/// 离线PVP 玩家自己选择要打谁
		/// </summary>
		UnLinePVP_Select_ARPG_ACK = 3058,
		/// <summary>
		/// 离线PVP 战斗开始
		/// </summary>
		UnLinePVP_BattleBegin_ARPG_SYN = 3059,
		/// <summary>
		/// 离线PVP 战斗开始
		/// </summary>
		UnLinePVP_BattleBegin_ARPG_ACK = 3060,
		/// <summary>
		/// 离线PVP 战斗结束
		/// </summary>
		UnLinePVP_BattleFinish_ARPG_SYN = 3061,
		/// <summary>
		/// 离线PVP 战斗结束
		/// </summary>
		UnLinePVP_BattleFinish_ARPG_ACK = 3062,
		/// <summary>
		/// 加入战前等待
		/// </summary>
		OnLinePVE_JoinWait_ARPG_CMD = 3063,
		/// <summary>
		/// 离开战前等待
		/// </summary>
		OnLinePVE_LeaveWait_ARPG_CMD = 3064,
		/// <summary>
		/// 获取战前等待房间人员信息
		/// </summary>
		OnLinePVE_GetWaitRoomInfo_ARPG_CMD = 3065,
		/// <summary>
		/// 阅读邮箱
		/// </summary>
		ReadMail_ARPG_CMD = 3066,
		/// <summary>
		/// 更新角色信息
		/// </summary>
		UpdatePlayerInfo_ARPG_CMD = 3067,
		/// <summary>
		/// 好友-申请好友
		/// </summary>
		Friend_Add_Apply_ARPG_CMD = 3068,
		/// <summary>
		/// 好友-同意申请
		/// </summary>
		Friend_Add_Agree_ARPG_CMD = 3069,
		/// <summary>
		/// 好友-拒绝申请
		/// </summary>
		Friend_Add_NotAgree_ARPG_CMD = 3070,
		/// <summary>
		/// 好友-删除
		/// </summary>
		Friend_Del_ARPG_CMD = 3071,
		/// <summary>
		/// 好友-查询
		/// </summary>
		Friend_Select_ARPG_CMD = 3072,
		/// <summary>
		/// 好友-搜索
		/// </summary>
		Friend_Serch_ARPG_CMD = 3073,
		/// <summary>
		/// 好友-查询（中心）
		/// </summary>
		Friend_SelectCenter_ARPG_CMD = 3074,
		/// <summary>
		/// 好友-赠送体力
		/// </summary>
		Friend_SendVIT_ARPG_CMD = 3075,
		/// <summary>
		/// 好友-领取体力
		/// </summary>
		Friend_GetVIT_ARPG_CMD = 3076,
		/// <summary>
		/// 加入战前等待
		/// </summary>
		OnLinePVP_JoinWait_ARPG_CMD = 3077,
		/// <summary>
		/// 离开战前等待
		/// </summary>
		OnLinePVP_LeaveWait_ARPG_CMD = 3078,
		/// <summary>
		/// 获取战前等待房间人员信息
		/// </summary>
		OnLinePVP_GetWaitRoomInfo_ARPG_CMD = 3079,
		/// <summary>
		/// 购买重置数 今日
		/// </summary>
		BuyResetNum_EveryDay_ARPG_CMD = 3080,
		/// <summary>
		/// 扣钱不用刷新数据客户端报文
		/// </summary>
		CostMoney_ARPG_CMD = 3081,
		/// <summary>
		/// 账号托管
		/// </summary>
		Battle_StrSave_ARPG_CMD = 3082,
		/// <summary>
		/// 战前等待房间人员信息
		/// </summary>
		OnLinePVP_OpenBox_ARPG_CMD = 3083,
		/// <summary>
		/// 逻辑服务器4
		/// </summary>
		LogicServerEnd_4 = 3084,

		#endregion

		#region 小游戏圆点大作战协议

		/// <summary>
		/// 逻辑服务器5
		/// </summary>
		LogicServerBegin_5 = 4000,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_SmallGame_SYN = 4001,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_SmallGame_ACK = 4002,
		/// <summary>
		/// 购买
		/// </summary>
		Buy_SmallGame_SYN = 4003,
		/// <summary>
		/// 购买
		/// </summary>
		Buy_SmallGame_ACK = 4004,
		/// <summary>
		/// 增加生命
		/// </summary>
		SaveLifeTime_SmallGame_CMD = 4005,
		/// <summary>
		/// 逻辑服务器5
		/// </summary>
		LogicServerEnd_5 = 4006,

		#endregion

		#region FPS协议

		/// <summary>
		/// 游戏逻辑服务器6
		/// </summary>
		LogicServerBegin_6 = 5000,
		/// <summary>
		/// 战斗伤害广播
		/// </summary>
		FPS_Damage_BRD = 5001,
		/// <summary>
		/// 移动广播
		/// </summary>
		FPS_Move_BRD = 5002,
		/// <summary>
		/// 进入战斗 （FPS服务器）
		/// </summary>
		FPS_BattleEnter_SYN = 5003,
		/// <summary>
		/// 进入战斗 （FPS服务器）
		/// </summary>
		FPS_BattleEnter_ACK = 5004,
		/// <summary>
		/// 请求战斗列表 （FPS服务器）
		/// </summary>
		FPS_BattleGetList_SYN = 5005,
		/// <summary>
		/// 请求战斗列表 （FPS服务器）
		/// </summary>
		FPS_BattleGetList_ACK = 5006,
		/// <summary>
		/// 创建FPS战斗 (FPS服务器)
		/// </summary>
		FPS_BattleCreate_SYN = 5007,
		/// <summary>
		/// 创建FPS战斗 (FPS服务器)
		/// </summary>
		FPS_BattleCreate_ACK = 5008,
		/// <summary>
		/// 离开战场
		/// </summary>
		FPS_BattleLeave_CMD = 5009,
		/// <summary>
		/// 创建角色
		/// </summary>
		FPS_CreateObj_CMD = 5010,
		/// <summary>
		/// 删除玩家
		/// </summary>
		FPS_RemovePlayer_CMD = 5011,
		/// <summary>
		/// 随机加入房间
		/// </summary>
		FPS_JoinRoomRand_CMD = 5012,
		/// <summary>
		/// 删除物件
		/// </summary>
		FPS_RemoveObj_CMD = 5013,
		/// <summary>
		/// 更新玩家信息 九宫格
		/// </summary>
		FPS_UpdateDateInfo_CMD = 5014,

		/// <summary>
		/// 视频相关
		/// </summary>
		FPS_VideoChat_CMD = 5015,
		/// <summary>
		/// 吞噬进食
		/// </summary>
		FPS_EatOtherPlayer_CMD = 5016,
		/// <summary>
		/// 广播当前时间
		/// </summary>
		FPS_UpdateTime_CMD = 5017,
		/// <summary>
		/// 战斗结束
		/// </summary>
		FPS_RoomFinish_CMD = 5018,
		/// <summary>
		/// 广播全服消息
		/// </summary>
		FPS_Global_CMD = 5019,
        /// <summary>
        /// 动作通知
        /// </summary>
        FPS_AnimationUpdate_CMD = 5020,
		/// <summary>
		/// 游戏逻辑服务器6
		/// </summary>
		LogicServerEnd_6 = 5021,

		#endregion


		#region 球球大作战协议

		/// <summary>
		/// 逻辑服务器7
		/// </summary>
		LogicServerBegin_7 = 6000,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_QiuQiu_SYN = 6001,
		/// <summary>
		/// 登陆服务器
		/// </summary>
		Login_QiuQiu_ACK = 6002,
		/// <summary>
		/// 签名
		/// </summary>
		SignWrite_QiuQiu_CMD = 6003,
		/// <summary>
		/// 购买
		/// </summary>
		Buy_QiuQiu_SYN = 6004,
		/// <summary>
		/// 购买
		/// </summary>
		Buy_QiuQiu_ACK = 6005,
		/// <summary>
		/// 赠送物品 ARPG
		/// </summary>
		ItemGive_QiuQiu_CMD = 6006,
		/// <summary>
		/// 丢弃物品ARPG
		/// </summary>
		ItemLose_QiuQiu_CMD = 6007,
		/// <summary>
		/// 金钱改变 ARPG
		/// </summary>
		MoneyChange_QiuQiu_CMD = 6008,
		/// <summary>
		/// 统一错误消息 ARPG
		/// </summary>
		Error_QiuQiu_CMD = 6009,
		/// <summary>
		/// 赠送玩家物品 ARPG
		/// </summary>
		GivePlayer_QiuQiu_CMD = 6010,
		/// <summary>
		/// 修改武将
		/// </summary>
		EditMachine_QiuQiu_CMD = 6011,
		/// <summary>
		/// 编辑快捷键
		/// </summary>
		EditQuickSkill_QiuQiu_CMD = 6012,
		/// <summary>
		/// 武将使用经验道具
		/// </summary>
		MachineLevelUp_QiuQiu_CMD = 6013,
		/// <summary>
		/// 好友-申请好友
		/// </summary>
		Friend_Add_QiuQiu_CMD = 6014,
		/// <summary>
		/// 好友-删除
		/// </summary>
		Friend_Del_QiuQiu_CMD = 6015,
		/// <summary>
		/// 精确查询玩家信息
		/// </summary>
		Friend_Select_QiuQiu_CMD = 6016,
		/// <summary>
		/// 查询其他玩家信息
		/// </summary>
		GetOtherPlayerInfo_QiuQiu_CMD = 6017,
		/// <summary>
		/// 新手教程 
		/// </summary>
		NewPlayerTeach_QiuQiu_CMD = 6018,
		/// <summary>
		/// 战斗完成
		/// </summary>
		BattleFinish_QiuQiu_CMD = 6019,
		/// <summary>
		/// 注册 同时登陆
		/// </summary>
		Reg_QiuQiu_SYN = 6020,
		/// <summary>
		/// 注册 同时登陆 
		/// </summary>
		Reg_QiuQiu_ACK = 6021,
		/// <summary>
		/// 刷新排行榜
		/// </summary>
		Ranking_Select_QiuQiu_CMD = 6022,
		/// <summary>
		/// 好友-搜索
		/// </summary>
		Friend_Serch_QiuQiu_CMD = 6023,
		/// <summary>
		/// 好友-查询（中心）
		/// </summary>
		Friend_SelectCenter_QiuQiu_CMD = 6024,
		/// <summary>
		/// 修改签名
		/// </summary>
		Set_SignName_QiuQiu_CMD = 6025,
		/// <summary>
		/// 修改问候语
		/// </summary>
		Set_TalkStr_QiuQiu_CMD = 6026,
		/// <summary>
		/// 修改头像
		/// </summary>
		Set_HeadPhoto_QiuQiu_CMD = 6027,
		/// <summary>
		/// 增加动态
		/// </summary>
		Photo_Add_QiuQiu_CMD = 6028,
		/// <summary>
		/// 删除动态
		/// </summary>
		Photo_Remove_QiuQiu_CMD = 6029,
		/// <summary>
		/// 增加留言
		/// </summary>
		Message_Add_QiuQiu_CMD = 6030,
		/// <summary>
		/// 删除留言
		/// </summary>
		Message_Remove_QiuQiu_CMD = 6031,
		/// <summary>
		/// 点赞留言
		/// </summary>
		Message_Like_QiuQiu_CMD = 6032,
		/// <summary>
		/// 增加留言的楼层数
		/// </summary>
		Message_AddSub_QiuQiu_CMD = 6033,
		/// <summary>
		/// 获取其他玩家最后战斗存档
		/// </summary>
		GetOtherLastBattleSaveData_QiuQiu_CMD = 6034,
		/// <summary>
		/// 装备武将装备
		/// </summary>
		ItemEquip_QiuQiu_CMD = 6035,
		/// <summary>
		/// 设置玩家在线状态
		/// </summary>
		SetOnLineState_QiuQiu_CMD = 6036,
		/// <summary>
		/// 获取其他玩家在线状态
		/// </summary>
		GetOtherOnLineState_QiuQiu_CMD = 6037,
		/// <summary>
		/// 逻辑服务器7
		/// </summary>
		LogicServerEnd_7 = 6038,
		#endregion

	}
}
