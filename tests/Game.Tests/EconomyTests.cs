/*
 * Drives the started game through its own click, wait and key commands and checks the economy. It
 * covers task upgrades, task runs and automation, quartermaster and supply purchases, and soldier
 * and legion upgrades. Results are read from UI labels found by object path and from fields on
 * GameGlobal.curPlayer. Where a button can't be reached, some tests call the game method directly
 * to show the rule also holds off the button.
 */
using UnityEngine;
using Xunit;
using Task = Config.Task;

public class EconomyTests : GameTest
{
    public EconomyTests() { StartGame(); }

    /// <summary>
    /// Weights money group i by 1000^i, sums, then integer-divides by 1000: for groups 0, 600 and 1
    /// that is 600,000 + 1,000,000 = 1,600,000, giving 1600, the amount the label shows as 1.6A.
    /// </summary>
    static long Coins() { return GameGlobal.curPlayer.CurMoney_1.MoneyList.Select((g, i) => g * (long)Math.Pow(1000, i)).Sum() / 1000; }

    /// <summary>
    /// Replaces the first currency, and the second when given, then applies a change of "0" to
    /// each, so the new value goes through the game's change call without moving.
    /// </summary>
    static void SetCoins(string coins, string second = null)
    {
        GameGlobal.curPlayer.CurMoney_1 = GameGlobal.Money_Tool(coins);
        GameGlobal.ChangeMoney_1("0");
        if (second == null) return;
        GameGlobal.curPlayer.CurMoney_2 = GameGlobal.Money_Tool(second);
        GameGlobal.ChangeMoney_2("0");
    }

    static Task TaskRow(int id) { return Find<SubUI_Task>("SubUI_Task_" + id).Task; }

    [Fact]
    public void UpgradingATaskPaysItsCostAndUpdatesTheRow()
    {
        // One upgrade from the started state leaves the money label at 1.6A, and the row reports
        // level 1, income 50.0 and a gain of 20.0 per level.
        Run("click SubUI_Task_1/OptnBtn_Active");
        Assert.Equal("Lv.1", Plain(Text("SubUI_Task_1/Level")));
        Assert.Equal("170.0", Plain(Text("SubUI_Task_1/OptnBtn_Active/Cost")));
        Assert.Equal("50.0", Text("SubUI_Task_1/Gold"));
        Assert.Equal("+20.0", Text("SubUI_Task_1/Level_Plus"));
        Assert.Equal("1.6A", Text("Money_1"));
        Assert.Equal(1f, Find<UISprite>("SubUI_Task_2/TaskImg").alpha);
        // The second level is charged the 170.0 shown: 1.6A less 170 is about 1430, shown as 1.4A,
        // and income rises by 20 to 70.0.
        Run("click SubUI_Task_1/OptnBtn_Active");
        Assert.Equal("Lv.2", Plain(Text("SubUI_Task_1/Level")));
        Assert.Equal("70.0", Text("SubUI_Task_1/Gold"));
        Assert.Equal("1.4A", Text("Money_1"));
        Assert.Equal(2, GameGlobal.curPlayer.Task_Levels[1]);

        SetCoins("200.0A");
        // Ninety-eight more clicks, for i from 2 to 99, take the row from level 2 to 100, where
        // the cost reads Max; income 50 + 99 × 20 = 2030 shows as 2.0A.
        for (int i = 2; i < 100; i++) Run("click SubUI_Task_1/OptnBtn_Active");
        Assert.Equal("Max", Text("SubUI_Task_1/OptnBtn_Active/Cost"));
        Assert.Equal(100, TaskRow(1).Level);
        Assert.Equal("2.0A", Text("SubUI_Task_1/Gold"));

        SetCoins("0");
        // With no coins the second row's button can't be clicked, and a direct LevelUp call also
        // leaves level 0.
        Assert.Contains("no click reaches", Run("click SubUI_Task_2/OptnBtn_Active"));
        TaskRow(2).LevelUp();
        Assert.Equal(0, TaskRow(2).Level);
    }

    [Fact]
    public void TheCostReductionLowersThePriceCharged()
    {
        // With a 0.2 reduction set first, one level-up is expected to leave 1600 coins and a next
        // cost of 170.0.
        GameGlobal.curPlayer.GradeUp_Cost_Reduce = 0.2f;
        TaskRow(1).LevelUp();
        Assert.Equal(1600L, Coins());
        Assert.Equal("170.0", TaskRow(1).GradeUp_Cost);
    }

    [Fact]
    public void AStartedTaskCountsDownAndPaysItsIncome()
    {
        Run("click SubUI_Task_2/TskBtn");
        Assert.Null(GameObject.Find("SubUI_Task_2/State_L_3"));
        // The balance is 1600 after the upgrade and 1550 one second into the run, with the bar
        // near half full.
        Run("click SubUI_Task_1/OptnBtn_Active", "click SubUI_Task_1/TskBtn", "wait 1");
        Assert.Equal(1550L, Coins());
        Assert.Equal("00:00:00", Plain(Text("SubUI_Task_1/Time")));
        Assert.Equal(0.5f, Find<UISprite>("SubUI_Task_1/Progress").fillAmount, 1);
        // When the run ends the balance returns to 1600; another 2.1 seconds add nothing while the
        // row has no automation.
        Run("click SubUI_Task_1/TskBtn", "wait 1.1");
        Assert.Equal(1600L, Coins());
        Assert.Equal("00:00:02", Plain(Text("SubUI_Task_1/Time")));
        Run("wait 2.1");
        Assert.Equal(1600L, Coins());
    }

    [Fact]
    public void BuyingAutomationMakesTheTaskRunByItself()
    {
        // Buying automation for the levelled first row takes the second currency from 500.0 to
        // 450.0 and sets CurAutoTask to 1.
        Run("click SubUI_Task_1/OptnBtn_Active", "click OptnBtn_D_Active");
        Assert.Equal(1, GameGlobal.curPlayer.CurAutoTask);
        Assert.Equal("450.0", Text("Money_2"));
        Assert.Equal("征粮", Text("AutoTaskName"));
        Assert.Equal("100", Text("CostMoney_1"));
        Assert.Equal("5.0A", Text("CostMoney_2"));
        // Income then arrives with no clicks: 1600 after 2.1 seconds, 1650 two seconds later.
        Run("wait 2.1");
        Assert.Equal(1600L, Coins());
        Run("wait 2");
        Assert.Equal(1650L, Coins());

        // With the second row unlevelled, further purchases change neither the index nor the
        // second currency, and neither does a click with the index one below MaxTaskID.
        Run("click OptnBtn_D_Active", "click OptnBtn_G_Active");
        Assert.Equal(1, GameGlobal.curPlayer.CurAutoTask);
        Assert.Equal("450.0", Text("Money_2"));
        GameGlobal.curPlayer.CurAutoTask = GameGlobal.curPlayer.MaxTaskID - 1;
        Run("click OptnBtn_D_Active");
        Assert.Equal("450.0", Text("Money_2"));
    }

    [Fact]
    public void WithTooLittleOfBothCurrenciesAutomationIsNotBought()
    {
        Run("click SubUI_Task_1/OptnBtn_Active");
        SetCoins("0", "0");
        Run("wait 0.1");
        Assert.Contains("no click reaches", Run("click OptnBtn_G_Active"));
        // A direct TriggerAuto call with the G button still buys nothing, so CurAutoTask stays 0.
        GameCtrl.Instance.TriggerAuto(GameCtrl.Instance.TriggerAutoBtn_G);
        Assert.Equal(0, GameGlobal.curPlayer.CurAutoTask);
    }

    [Fact]
    public void QuartermastersRaiseTheHeroAndTheFoodGatedRowsStayLocked()
    {
        SetCoins("1.0B");
        NoGuides();
        // Row 4 at level 2 adds 661.2, and the hero's attack power reads 1.661A.
        Run("click Quartermaster", "click SubUI_Quartermaster_4/TriOptionBtn", "click SubUI_Quartermaster_4/Icon");
        Assert.Equal("Lv.2/100", Plain(Text("SubUI_Quartermaster_4/Level")));
        Assert.Equal("+661.2", Plain(Text("SubUI_Quartermaster_4/Level_Plus")));
        Assert.Equal("1.661A", HeroData.Attak_Power);
        Assert.Equal("661.2", GameGlobal.curPlayer.Quartermasters.Find(q => q.TypeID == 0).Level_AtPlus);
        // Two clicks each on rows 5 and 6 bring armour defence and food level to 2; row 7 stays
        // out of reach at food level 2, its icon at alpha 0.4.
        Run("click SubUI_Quartermaster_5/TriOptionBtn", "click SubUI_Quartermaster_5/TriOptionBtn");
        Assert.Equal(2, GameGlobal.curPlayer.CurArmorDefend);
        Run("click SubUI_Quartermaster_6/TriOptionBtn", "click SubUI_Quartermaster_6/TriOptionBtn");
        Assert.Equal(1.1f, HeroData.Instance.AttackPercent_1);
        Assert.Equal(2, GameGlobal.curPlayer.CurFoodLevels[0]);
        Assert.Contains("no click reaches", Run("click SubUI_Quartermaster_7/TriOptionBtn"));
        Assert.Contains("no click reaches", Run("click SubUI_Quartermaster_7/Icon"));
        Assert.Equal(0.4f, Find<UISprite>("SubUI_Quartermaster_7/Icon").alpha);

        SetCoins("0");
        Assert.Contains("no click reaches", Run("click SubUI_Quartermaster_4/TriOptionBtn"));
        // At zero coins the icon still takes a click, but the level stays 2.
        Run("click SubUI_Quartermaster_4/Icon");
        Assert.Equal(2, Find<SubUI_Quartermaster>("SubUI_Quartermaster_4").Quartermaster.Level);

        SetCoins("1.0B");
        // Two Escape presses leave the game, and Fresh starts a new run on the same data folder;
        // row 7 then reads Lv.2/100.
        GameGlobal.curPlayer.CurFoodLevels[0] = 30;
        Run("wait 0.1", "click SubUI_Quartermaster_7/Icon", "key Escape", "key Escape");
        Fresh();
        Engine.LoadScene("Loading");
        Run("wait 3", "click Quartermaster", "wait 0.1", "click SubUI_Quartermaster_7/Icon");
        Assert.Equal("Lv.2/100", Plain(Text("SubUI_Quartermaster_7/Level")));
    }

    [Fact]
    public void SuppliesRefillTheirBarsAndAFullBarRefuses()
    {
        SetCoins("1.0B");
        NoGuides();
        // One S press leaves the weapon bar at 90% and 901 of 1000 soldiers.
        Run("click Quartermaster", "click SubUI_Quartermaster_4/TriOptionBtn", "key S");
        Assert.Equal("90%", Text("FillAmount_Weapon"));
        Assert.Equal(0.9f, Find<UISprite>("Progress_Weapon").fillAmount);
        Assert.Equal("901/[00ff00]1000[-]", Text("CurSoliderNum"));
        long before = Coins();
        Assert.Equal("869.0", Text("SubUI_Quartermaster_1/TriOptionBtn/Cost"));
        Run("click SubUI_Quartermaster_1/TriOptionBtn", "wait 0.1");
        Assert.InRange(Find<UISprite>("Progress_Weapon").transform.localScale.x, 1.1f, 1.2f);
        // Refilling armour and recruiting once bring both bars to 100% and the count to 951; coins
        // fall by more than the 869 weapon refill alone.
        Run("click SubUI_Quartermaster_2/TriOptionBtn", "click Soldier", "click SubUI_Soldier_00/TriOptionBtn");
        Assert.Equal("100%", Text("FillAmount_Weapon"));
        Assert.Equal("100%", Text("FillAmount_Armor"));
        Assert.Equal("90%", Text("FillAmount_Food"));
        Assert.Equal("951/[00ff00]1000[-]", Text("CurSoliderNum"));
        Assert.True(before - Coins() > 869);
        // A second recruit stops at the cap: 951 + 50 would be 1001, but the count reads 1000, and
        // the recruit button is then gone.
        Run("click SubUI_Soldier_00/TriOptionBtn", "wait 0.1");
        Assert.Equal("1000/[00ff00]1000[-]", Text("CurSoliderNum"));
        Assert.Null(GameObject.Find("SubUI_Soldier_00/TriOptionBtn"));
        Assert.Contains("no click reaches", Run("click Quartermaster", "click SubUI_Quartermaster_1/TriOptionBtn"));

        // Six more S presses must print no "Error: continue" and leave 106 soldiers, two prefab
        // entries, reduced attack factors and the weapon warning.
        string printed = Run("key S", "key S", "key S", "key S", "key S", "key S");
        Assert.DoesNotContain("Error: continue", printed);
        Assert.Equal(106, GameGlobal.curPlayer.CurSoldierNum);
        Assert.Equal(2, GameGlobal.curPlayer.SoldlierPrefabIDs.Count);
        Assert.Equal(0.8f, GameGlobal.curPlayer.attack_plus_1);
        Assert.Equal(0.4f, GameGlobal.curPlayer.attack_plus_2);
        Assert.Equal(2, GameGlobal.curPlayer.casualty_plus);
        Assert.True(GameObject.Find("Warning_Weapon") != null);
    }

    [Fact]
    public void SoldierUpgradesRaiseAttackFiguresAndTheLegions()
    {
        SetCoins("1.0B");
        NoGuides();
        Run("click Soldier");
        int figures = GameObject.Find("Formation_Move/Formation_soldier").transform.childCount;
        Run("click SubUI_Soldier_01/TriOptionBtn", "wait 3");
        Assert.Equal("12.5", GameGlobal.curPlayer.CurSoldierAttack);
        Assert.Equal("12.5", GameGlobal.curPlayer.Soldiers.Find(s => s.TypeID == 0).Attack);
        Assert.Equal(2, GameGlobal.curPlayer.CurSoldierLevel);
        Assert.Equal(figures, GameObject.Find("Formation_Move/Formation_soldier").transform.childCount);
        // With a 0.5 reduction the next cost reads 244.0, and the prefab list has one entry per
        // formation figure.
        GameGlobal.curPlayer.GradeUp_Cost_Reduce = 0.5f;
        Run("click SubUI_Soldier_01/TriOptionBtn");
        Assert.Equal("244.0", Text("SubUI_Soldier_01/TriOptionBtn/Cost"));
        Assert.Equal(figures, GameGlobal.curPlayer.SoldlierPrefabIDs.Count);
        Assert.Equal(1, GameGlobal.curPlayer.SoldlierPrefabIDs[1].id);

        // Each legion upgrade adds 100 to the maximum, 1000 to 1100 to 1200; at legion level 2
        // SoliderNumAdd is 200.
        Run("click SubUI_Soldier_02/TriOptionBtn");
        Assert.Equal(1100, GameGlobal.curPlayer.MaxSoldierNum);
        Assert.Equal(1, GameGlobal.curPlayer.CurlLegion_Levels[0]);
        Run("click SubUI_Soldier_02/TriOptionBtn");
        Assert.Equal(1200, GameGlobal.curPlayer.MaxSoldierNum);
        Assert.Equal(2, GameGlobal.curPlayer.CurlLegion_Levels[0]);
        Assert.Equal(200, GameGlobal.curPlayer.Soldiers.Find(s => s.TypeID == 1).SoliderNumAdd);
        Assert.Equal("+100", Plain(Text("SubUI_Soldier_02/Des")));
        Assert.Equal(4, GameObject.Find("Detail_Solider").transform.childCount);
        Assert.Contains("no click reaches", Run("click SubUI_Soldier_11/TriOptionBtn"));
        // Setting the level to 29 and upgrading once reaches 30, which shows six detail rows
        // instead of four and adds soldier row 03.
        Find<SubUI_Soldier>("SubUI_Soldier_02").Soldier.Level = 29;
        Run("click SubUI_Soldier_02/TriOptionBtn");
        Assert.Equal(30, GameGlobal.curPlayer.CurlLegion_Levels[0]);
        Assert.Equal(6, GameObject.Find("Detail_Solider").transform.childCount);
        Assert.NotNull(GameObject.Find("SubUI_Soldier_03"));

        // With no soldiers and soldier level 30, one automatic supply gives 13 prefab entries, the
        // last with id 3 and level 3.
        GameGlobal.ChangeCurSoldierNum(-GameGlobal.curPlayer.CurSoldierNum);
        GameGlobal.curPlayer.CurSoldierLevel = 30;
        ResourceCtrl.Instance.AutoSupply(1f);
        Assert.Equal(13, GameGlobal.curPlayer.SoldlierPrefabIDs.Count);
        Assert.Equal(3, GameGlobal.curPlayer.SoldlierPrefabIDs[12].id);
        Assert.Equal(3, GameGlobal.curPlayer.SoldlierPrefabIDs[12].level);
    }
}
