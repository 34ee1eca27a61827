/*
 * Drives the running game through text commands passed to Run (clicks, keys, waits) and then
 * checks shown labels and player fields. The constructor starts the game before every test, and
 * two helpers change state directly: Money sets a currency and Skill reads the config behind a
 * skill row. The tests cover skill prices and effects, rebirth, technology bundles, buying and
 * switching heroes, and shop purchases that stay unpaid until the test pays them.
 */
using UnityEngine;
using Xunit;

public class ShopAndSkillTests : GameTest
{
    /// <summary>
    /// StartGame and NoGuides run before every Fact in this class, so each test begins from the
    /// state they leave.
    /// </summary>
    public ShopAndSkillTests()
    {
        StartGame();
        NoGuides();
    }

    /// <summary>
    /// Any which other than 2 selects the third currency. The amount is parsed by Money_Tool, and
    /// then ChangeMoney is called with "0" on the same currency before the tests read the shown
    /// labels.
    /// </summary>
    static void Money(int which, string amount)
    {
        if (which == 2) { GameGlobal.curPlayer.CurMoney_2 = GameGlobal.Money_Tool(amount); GameGlobal.ChangeMoney_2("0"); }
        else { GameGlobal.curPlayer.CurMoney_3 = GameGlobal.Money_Tool(amount); GameGlobal.ChangeMoney_3("0"); }
    }

    /// <summary>
    /// Finds the row object named SubUI_Skill_&lt;id&gt; and returns its Skill config, so a test
    /// can read its cost or set its level without clicking.
    /// </summary>
    static Config.Skill Skill(int id) { return Find<SubUI_Skill>("SubUI_Skill_" + id).Skill; }

    [Fact]
    public void ASkillLevelIsPaidWithTheSecondCurrencyAndItsPriceRises()
    {
        // The second currency starts at 500, so a 100 level cost leaves 400.0. The next level of
        // skill 3 is then shown at 150.0.
        Run("click Skill", "click SubUI_Skill_3/TriOptionBtn");
        Assert.Equal("400.0", Text("Money_2"));
        Assert.Equal("Lv.1", Text("SubUI_Skill_3/Level"));
        Assert.Equal("150.0", Text("SubUI_Skill_3/TriOptionBtn/Cost"));
        Assert.Equal(0.05f, GameGlobal.curPlayer.TaskAward_Rate);
        // Skill 1 takes another 100 (400 to 300), but its cost stays at 100. The wait of 1 second
        // lets its timed effect start: support attack on, 5.0M shown twice, five support heroes.
        Run("click SubUI_Skill_1/TriOptionBtn", "wait 1");
        Assert.Equal("300.0", Text("Money_2"));
        Assert.Equal("100", Skill(1).GradeUp_Cost);
        Assert.True(HeroCtrl.Instance.SupportAttackPlus);
        Assert.Equal("5.0M", Text("Skill_Plus"));
        Assert.Equal("5.0M", Text("SubUI_Skill_1/RestTime"));
        Assert.Equal(5, GameGlobal.curPlayer.Support_Heroindexes.Count);

        // With only 50 left, skill 4's button cannot be clicked, and Run's output reports that no
        // click reached it.
        Money(2, "50");
        Assert.Contains("no click reaches", Run("click SubUI_Skill_4/TriOptionBtn"));
        Money(2, "1.0B");
        // At MaxLevel the button still takes the click, but no effect is applied and Critical_Rate
        // stays 0.
        Skill(5).Level = Skill(5).MaxLevel;
        Run("click SubUI_Skill_5/TriOptionBtn");
        Assert.Equal(0f, GameGlobal.curPlayer.Critical_Rate);

        // Two Escape presses quit and save. After the reload the cost is still 150.0, which shows
        // that the raised price is kept in the save.
        Run("key Escape", "key Escape");
        Fresh();
        Engine.LoadScene("Loading");
        Run("wait 3", "click Skill");
        Assert.Equal("150.0", Text("SubUI_Skill_3/TriOptionBtn/Cost"));
    }

    [Fact]
    public void EachSkillTypeAppliesItsEffect()
    {
        Money(2, "1.0B");
        // Skill 2 fills the weapon bar to 100% and shows a 24.0h timer. The short wait gives the
        // bar a frame to update.
        Run("key S", "key S", "click Skill", "click SubUI_Skill_2/TriOptionBtn", "wait 0.1");
        Assert.Equal("100%", Text("FillAmount_Weapon"));
        Assert.Equal("24.0h", Text("SubUI_Skill_2/RestTime"));
        // One level each of skills 4 to 10. Every effect below moves by 0.05, for example critical
        // damage goes from 2 to 2.05 and attack speed from 1 to 1.05. The attack speed also
        // reaches the first attack animator.
        foreach (int id in new[] { 4, 5, 6, 7, 8, 9, 10 }) Run("click SubUI_Skill_" + id + "/TriOptionBtn");
        Assert.Equal(0.05f, GameGlobal.curPlayer.ToTalAttack_Rate);
        Assert.Equal(0.05f, GameGlobal.curPlayer.Critical_Rate);
        Assert.Equal(2.05f, GameGlobal.curPlayer.Critical_damage);
        Assert.Equal(1.05f, HeroData.Instance.AttakSpeed);
        Assert.Equal(1.05f, HeroCtrl.Instance.RoleAnim_Attacks[0].GetComponent<Animator>().speed);
        Assert.Equal(0.05f, GameGlobal.curPlayer.GradeUp_Cost_Reduce);
        Assert.Equal(1, Config.UI_Refresh.Messages["Task"]);
        Assert.Equal(0.05f, GameGlobal.curPlayer.DeadNum_Reduce);
        Assert.Equal("1000/[00ff00]1050[-]", Text("CurSoliderNum"));
        // A second level of skill 10 adds another 50 to the 1000 soldier cap: 1050 becomes 1100.
        Run("click SubUI_Skill_10/TriOptionBtn");
        Assert.Equal("1000/[00ff00]1100[-]", Text("CurSoliderNum"));
    }

    [Fact]
    public void RebirthShowsItsRewardAndResetsTheRun()
    {
        Money(2, "50");
        // With no task done, the rebirth dialog offers a 0.0 reward and has no confirm button.
        Run("click Skill", "click SubUI_Skill_0/TriOptionBtn");
        Assert.Equal("0.0", Plain(Text("Award_Current")));
        Assert.Null(GameObject.Find("BtnConfirm"));
        Run("click CloseBtn");
        Assert.Null(GameObject.Find("Supply_SkillReBorn"));

        // Activating task 1 and moving to city 120 gives a reward of 7.9A. The rebirth then resets
        // city, auto task and task levels, and it writes ReBornCount into the save straight away.
        Run("click Task", "click SubUI_Task_1/OptnBtn_Active", "click Skill");
        GameGlobal.curPlayer.CityID = 120;
        Run("click SubUI_Skill_0/TriOptionBtn");
        Assert.Equal("7.9A", Plain(Text("Award_Current")));
        Run("click BtnConfirm");
        Assert.Equal(2, GameGlobal.curPlayer.ReBornCount);
        Assert.Equal(1, GameGlobal.curPlayer.CityID);
        Assert.Equal(0, GameGlobal.curPlayer.CurAutoTask);
        Assert.Equal("10.0A", Text("Money_1"));
        Assert.Equal("8.0A", Text("Money_2"));
        Assert.DoesNotContain(GameGlobal.curPlayer.Task_Levels, t => t.Value > 0);
        Assert.Contains("\"ReBornCount\":2", PlayerPrefs.GetString("PlayerData"));
    }

    [Fact]
    public void TechnologyBundlesCreditCoinsOrTheSecondCurrencyOrOpenTheShop()
    {
        // Together, bundles 1 and 11 raise the first currency from 1.8A to 11.8A and the second
        // from 500 to 600, and they spend 20 of the third (100 to 80).
        Run("click TechBtn");
        Assert.True(Find<UIToggle>("Technology").value);
        Assert.Equal(1f, Find<UIPanel>("Supply_Technology").alpha);
        Run("click SubUI_Technology_1/TriOptionBtn", "click SubUI_Technology_11/TriOptionBtn");
        Assert.Equal("11.8A", Text("Money_1"));
        Assert.Equal("600.0", Text("Money_2"));
        Assert.Equal("80.0", Text("Money_3"));
        // Bundle -1 opens the paid shop panel.
        Run("click SubUI_Technology_-1/TriOptionBtn");
        Assert.NotNull(GameObject.Find("Supply_CostRMB"));
        Run("click CloseBtn");
        // With only 5 of the third currency, bundle 2 opens the shop instead of crediting coins,
        // so the first currency stays at 11.8A.
        Money(3, "5");
        Run("click SubUI_Technology_2/TriOptionBtn");
        Assert.NotNull(GameObject.Find("Supply_CostRMB"));
        Assert.Equal("11.8A", Text("Money_1"));

        Run("click CloseBtn");
        // While the Task_1 guide is active, bundle -1 no longer opens the shop.
        GameGlobal.curPlayer.Guide_Type = GuideType.Task_1;
        Run("click SubUI_Technology_-1/TriOptionBtn");
        Assert.Null(GameObject.Find("Supply_CostRMB"));
    }

    [Fact]
    public void HeroesAreBoughtSwitchedAndWaitForTheirCooldown()
    {
        // Opening the role panel hides the task panel (alpha 0) and adds a click mask.
        Run("click RoleBtn");
        Assert.Equal(0f, Find<UIPanel>("Supply_Task").alpha);
        Assert.NotNull(GameObject.Find("Supply_Role_Mask"));
        Assert.Equal("已上场", Text("SubUI_RoleUI_0/Tips"));
        // Buying hero 1 costs 100 of the second currency. It sets the task bonus to 1.2, swaps the
        // moving hero object and exchanges the two rows' tips.
        Run("click SubUI_RoleUI_1/TriOptionBtn", "wait 0.1");
        Assert.Equal(1, GameGlobal.curPlayer.Hero_Anima_Index);
        Assert.Equal(1.2f, GameGlobal.curPlayer.HeroPlus_Task);
        Assert.Equal("虎将", Find<UISprite>("HeroHeadIcn").spriteName);
        Assert.Equal("400.0", Text("Money_2"));
        Assert.NotNull(GameObject.Find("Hero_01_move"));
        Assert.Null(GameObject.Find("Hero_00_move"));
        Assert.Equal("已上场", Text("SubUI_RoleUI_1/Tips"));
        Assert.Equal("切换", Text("SubUI_RoleUI_0/Tips"));
        // With only 10 left, hero 2 cannot be clicked. Hero 0 is already owned, so clicking it
        // switches back.
        Money(2, "10");
        Assert.Contains("no click reaches", Run("wait 0.1", "click SubUI_RoleUI_2/TriOptionBtn"));
        Run("click SubUI_RoleUI_0/TriOptionBtn");
        Assert.Equal(0, GameGlobal.curPlayer.Hero_Anima_Index);

        Run("click Supply_Role_Mask", "click Supply_Role/CloseBtn", "wait 1");
        // The second click falls inside the cooldown and is ignored. Only after another second
        // does the index advance from 1 to 2.
        Run("click ChangeRole", "click ChangeRole");
        Assert.Equal(1, GameGlobal.curPlayer.Hero_Anima_Index);
        Run("wait 1", "click ChangeRole");
        Assert.Equal(2, GameGlobal.curPlayer.Hero_Anima_Index);
    }

    [Fact]
    public void ShopPurchasesAreAnsweredUnpaidUnlessTheTestPays()
    {
        // The third currency is set without the ChangeMoney call, so only the stored value is
        // checked here.
        GameGlobal.curPlayer.CurMoney_3 = GameGlobal.Money_Tool("5");
        Run("click TechBtn", "click SubUI_Technology_-1/TriOptionBtn");
        // The test purchase plugin answers every request as unpaid. Pack 2 stays pending, and
        // products 3 and 4 are reported as failed, so the balance is still 5.
        string printed = Run("click Pack_2", "click Buy_3", "click Buy_4");
        Assert.Contains("TestIAPPlugin: pay for 购买100颗红心 (shop 2, 8); not paid", printed);
        Assert.Contains("Purchase failed: 3", printed);
        Assert.Contains("Purchase failed: 4", printed);
        Assert.Equal("5.000", GameGlobal.curPlayer.CurMoney_3.GetMoney());

        // Paying pack 2 later credits its 100 (5 to 105). It also records the price 8 from the
        // printed request, and one RMB_2 event, and it sends a charge event with the amount.
        UnityEngine.Object.FindObjectOfType<TestIAPPlugin>().Pay(2);
        Assert.Equal("105.0", Text("Money_3"));
        Assert.Equal(8, GameDataSave.Instance.PK_Analytics.EventList["CostRMB"]);
        Assert.Equal(1, GameDataSave.Instance.PK_Analytics.EventList["RMB_2"]);
        Assert.Contains(anysdk.AnySDKAnalytics.getInstance().Calls, c => c.StartsWith("OnChargeOnlySuccess") && c.Contains("Virtual_Currency_Amount=100"));
        // Delivering product 3 directly credits it, and the third currency becomes 1.1A.
        UnityEngine.Purchasing.UnityPurchasing.DeliverPaidPurchase("3");
        Assert.Equal("1.1A", Text("Money_3"));
    }
}
