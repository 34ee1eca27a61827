/*
 * Plays the game through the GameTest host: each test starts from a new game, drives it with
 * scripted commands passed to Run, whose printed output comes back as a string, and then checks
 * player state in GameGlobal.curPlayer, scene objects found by name, and label text. Siege is the
 * shared setup for the fight tests. It makes the city durable and waits until the hero is
 * attacking, so later steps act on a battle that is already in progress. The tests cover the march
 * and hits, critical damage, a city falling and paying out, HP clamping, random city bonuses,
 * siege abilities and their timed effects, bubbles during long attacks, and sound switching.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for each Fact, so every test starts from a freshly started
    /// game.
    /// </summary>
    public BattleTests() { StartGame(); }

    /// <summary>
    /// Sets maximum and current HP to the same amount so the city starts at full health. The amount
    /// is a money-style string with a group letter, as in 100.0C.
    /// </summary>
    static void CityHP(string hp)
    {
        GameGlobal.curPlayer.CityHP = GameGlobal.Money_Tool(hp);
        GameGlobal.curPlayer.CurCityHP = GameGlobal.Money_Tool(hp);
    }

    /// <summary>Makes the city too strong to fall and waits until the hero attacks it.</summary>
    static void Siege()
    {
        CityHP("100.0C");
        // Polls in 0.1-second waits, at most 200 of them (20 seconds). The assert then fails if
        // the hero still has not reached Attack.
        for (int i = 0; i < 200 && GameGlobal.curPlayer.Role_State != RoleState.Attack; i++) Run("wait 0.1");
        Assert.Equal(RoleState.Attack, GameGlobal.curPlayer.Role_State);
    }

    static int Count(string parent, string name)
    {
        int n = 0;
        // Enumerating a Transform yields only its direct children, so this counts exact name
        // matches one level down.
        foreach (Transform child in GameObject.Find(parent).transform) if (child.name == name) n++;
        return n;
    }

    [Fact]
    public void TheHeroMarchesToTheWallAndItsHitsShowDamage()
    {
        Siege();
        Assert.True(GameObject.Find("Hero_00_attack").transform.parent != null);
        Assert.Equal(24, GameObject.Find("Msd_Obj").transform.childCount);
        Assert.True(GameObject.Find("Formation_Attack/Formation_soldier").transform.childCount > 0);
        string printed = Run("wait 1.1");
        Assert.Contains("plays Beat_1", printed);
        // After the soldier count drops and the hero restarts moving and attacking, the attack
        // formation must be rebuilt with one child per entry in SoldlierPrefabIDs.
        for (int i = 0; i < 3; i++) GameCtrl.Instance.PlayAudio(4);
        GameGlobal.ChangeCurSoldierNum(-600);
        HeroCtrl.Instance.StartMove();
        HeroCtrl.Instance.StartAttack();
        Run("wait 0.1");
        Assert.Equal(GameGlobal.curPlayer.SoldlierPrefabIDs.Count, GameObject.Find("Formation_Attack/Formation_soldier").transform.childCount);
        Assert.True(Find<UISprite>("CityHP").fillAmount < 1f);
        Assert.Contains(GameObject.Find("FloatingTxtPanel").GetComponentsInChildren<UILabel>(), l => GameGlobal.NumCompareTo(l.text, "10.0A"));
    }

    [Fact]
    public void ACriticalHitDoublesTheDamageAndUsesTheCriticalText()
    {
        Siege();
        ResourceCtrl.Instance.WeaponEnduring(-20f);
        string power = HeroData.Instance.AttackPower;
        // A rate of 1 makes the single Attack below critical.
        GameGlobal.curPlayer.Critical_Rate = 1f;
        string before = GameGlobal.curPlayer.CurCityHP.GetMoney();
        HeroCtrl.Instance.Attack();
        // Power is read before the attack. The expected HP is the old HP plus the negated doubled
        // power, added through MoneyTool_Add with a leading minus sign.
        Assert.Equal(GameGlobal.MoneyTool_Add(before, "-" + GameGlobal.Num_Multiply(power, 2f)).GetMoney(), GameGlobal.curPlayer.CurCityHP.GetMoney());
        // Instantiate appends (Clone) to each copy, so the doubled suffix marks a text object
        // copied from something that was itself a copy.
        Assert.Equal(1, Count("FloatingTxtPanel", "HUDText_HeroAttackCritical(Clone)(Clone)"));
    }

    [Fact]
    public void ACityAtZeroFallsPaysAndTheHeroMarchesOn()
    {
        Siege();
        // Folds the two lowest used money groups into one count. For example, 1.8A has MoneyList
        // 0, 800, 1 and gives 800 + 1000 × 1 = 1800, so the city's reward can be checked as
        // exactly +400.
        long coins = GameGlobal.curPlayer.CurMoney_1.MoneyList[1] + 1000L * GameGlobal.curPlayer.CurMoney_1.MoneyList[2];
        GameGlobal.curPlayer.CurCityHP = GameGlobal.Money_Tool("0");
        Run("wait 1");
        Assert.Equal(1, GameGlobal.curPlayer.SubCityID);
        Assert.Equal(coins + 400, GameGlobal.curPlayer.CurMoney_1.MoneyList[1] + 1000L * GameGlobal.curPlayer.CurMoney_1.MoneyList[2]);
        Assert.Equal(991, GameGlobal.curPlayer.CurSoldierNum);
        Assert.Equal("37.500A", GameGlobal.curPlayer.CityHP.GetMoney());
        Assert.Equal(MoveState.TexMove, GameGlobal.curPlayer.Move_State);
        Run("wait 6");
        Assert.Equal("1-2", Text("CityCount"));
        Assert.Equal(RoleState.Move, GameGlobal.curPlayer.Role_State);

        // Puts the player on sub-city 2 with no HP left while attacking, so the next DelteCityHP
        // call finishes the whole city: CityID moves to 2 and SubCityID goes back to 0.
        GameGlobal.curPlayer.SubCityID = 2;
        GameGlobal.curPlayer.CurCityHP = GameGlobal.Money_Tool("0");
        GameGlobal.curPlayer.Role_State = RoleState.Attack;
        GameGlobal.curPlayer.delte_percent = 1f;
        GameGlobal.DelteCityHP("-1");
        Assert.Equal(2, GameGlobal.curPlayer.CityID);
        Assert.Equal(0, GameGlobal.curPlayer.SubCityID);
        Assert.Equal("99%", Text("FillAmount_Weapon"));
        Assert.Equal("99%", Text("FillAmount_Armor"));
        Assert.Equal("99%", Text("FillAmount_Food"));
        Run("wait 12");
        Assert.Equal("城池2", Text("CityName"));
        Assert.Equal("2-1", Text("CityCount"));
    }

    [Fact]
    public void HitsNeverTakeTheCityBelowZeroAndNoHPMeansNoFight()
    {
        CityHP("5");
        // A 9-point hit on 5 HP is clamped at zero instead of going negative, and SubCityID is
        // still 0 straight after the call.
        GameGlobal.DelteCityHP("-9");
        Assert.Equal("0.000", GameGlobal.curPlayer.CurCityHP.GetMoney());
        Assert.Equal(0, GameGlobal.curPlayer.SubCityID);
        Assert.True(GameGlobal.IsVictory(1));
        Assert.False(GameGlobal.IsVictory(999));
        // With HP already at zero, a further hit must not count as another fall, so SubCityID
        // stays 0.
        CityHP("0");
        GameGlobal.DelteCityHP("-9");
        Assert.Equal(0, GameGlobal.curPlayer.SubCityID);
    }

    [Fact]
    public void TheCityBonusRollPaysTheSecondAndSometimesTheThirdCurrency()
    {
        // A fixed seed makes the 50 bonus rolls, and so the totals checked below, the same on
        // every run.
        UnityEngine.Random.InitState(7);
        for (int i = 0; i < 50; i++) GameGlobal.GetCityAward(CityParser.Infos[1]);
        // Takes off the 500 and 100 held before the rolls, leaving only what the bonuses paid.
        long second = (long)decimal.Parse(GameGlobal.curPlayer.CurMoney_2.GetMoney()) - 500;
        long third = (long)decimal.Parse(GameGlobal.curPlayer.CurMoney_3.GetMoney()) - 100;
        Assert.True(second > 0 && second % 6 == 0 && third > 0 && third % 6 == 0 && third < second);
    }

    [Fact]
    public void ASiegeAbilityIsBoughtAndItsAnimationHitsTheCity()
    {
        Siege();
        NoGuides();
        Run("click AttackCity", "click SubUI_AttackCity_1/TriOptionBtn");
        Assert.Equal("90.0", Text("Money_3"));
        Assert.Equal(1, Find<SubUI_AttackCity>("SubUI_AttackCity_1").AttackCity.Level);
        Assert.Equal(GameGlobal.Num_Multiply(HeroData.Instance.ArmyAttack, 0.5f), GameGlobal.curPlayer.AttackCity_Attack_1);
        Assert.NotNull(GameObject.Find("CartoonUI"));
        Run("wait 2.1", "click ChangeCartoonBtn_Next", "wait 10");
        Assert.True(Count("FloatingTxtPanel", "HUDText_PetAttack(Clone)(Clone)") >= 1);
        Assert.False(Find<Animator>("AttackCity_1").enabled);

        var row = Find<SubUI_AttackCity>("SubUI_AttackCity_2");
        // Starting at MaxLevel, the click cannot raise the level further, and the assert shows
        // that cap is 10.
        row.AttackCity.Level = row.AttackCity.MaxLevel;
        Run("click SubUI_AttackCity_2/TriOptionBtn");
        Assert.Equal(10, row.AttackCity.Level);
        // With only 5 of the third currency, the third row's buy button must not take the click,
        // and Run reports that no click reached it.
        GameGlobal.curPlayer.CurMoney_3 = GameGlobal.Money_Tool("5");
        GameGlobal.ChangeMoney_3("0");
        Assert.Contains("no click reaches", Run("click SubUI_AttackCity_3/TriOptionBtn"));
    }

    [Fact]
    public void EachSiegeAbilityHasItsEffectDuringAnAttackOnly()
    {
        HeroCtrl.Instance.AttckCity(6);
        Assert.Equal("1.8A", Text("Money_1"));
        Siege();
        // With a 1% cut, ability 2 takes 1.0C off 100.0C and leaves 99.000C.
        GameGlobal.curPlayer.AttackCity_Attack_2_Percent = 0.01f;
        HeroCtrl.Instance.AttckCity(2);
        Assert.Equal("99.000C", GameGlobal.curPlayer.CurCityHP.GetMoney());
        Run("click SubUI_Task_1/OptnBtn_Active");
        HeroCtrl.Instance.AttckCity(3);
        Assert.Equal("1.6A", Text("Money_1"));
        HeroCtrl.Instance.AttckCity(6);
        Assert.Equal("1.8A", Text("Money_1"));
        GameGlobal.ChangeCurSoldierNum(-101);
        HeroCtrl.Instance.AttckCity(5);
        Assert.Equal(910, GameGlobal.curPlayer.CurSoldierNum);
        // Ability 4 starts a timed damage boost: 1.1 s later the label counts 3s, and after 4 s
        // more the boost has ended and its label is blank.
        HeroCtrl.Instance.AttckCity(4);
        Run("wait 1.1");
        Assert.True(HeroCtrl.Instance.ArmyDamagePlus);
        Assert.Equal("3s", Text("ArmyDamagePlus"));
        Run("wait 4");
        Assert.False(HeroCtrl.Instance.ArmyDamagePlus);
        Assert.Equal("", Text("ArmyDamagePlus"));
    }

    [Fact]
    public void BubblesRiseDuringALongAttackAndAreCleared()
    {
        Siege();
        Run("wait 12.5");
        SubUI_Bubble bubble = GameObject.Find("Bubble_Obj").GetComponentsInChildren<SubUI_Bubble>().First();
        Assert.Contains(bubble.Content.text, BubbleParser.Infos.Values.Select(b => b.Des));
        Assert.True(bubble.transform.localPosition.y > -1f);
        Run("wait 2.5");
        // Works because Unity's object equality treats a destroyed object as null, so 2.5 more
        // seconds must be enough to remove this bubble.
        Assert.True(bubble == null);
        Assert.InRange(Config.Bubble.Count, 0, Config.Bubble.Max_count);

        int shown = GameObject.Find("Bubble_Obj").transform.childCount;
        // With the counter at its maximum, CreateBubble must add nothing.
        Config.Bubble.Count = Config.Bubble.Max_count;
        Bubble_Ctrl.Instance.CreateBubble();
        Assert.Equal(shown, GameObject.Find("Bubble_Obj").transform.childCount);
        Config.Bubble.Count = 0;
        Bubble_Ctrl.Instance.CreateBubble();
        // Switching the hero back to Move must clear every bubble within one 0.1-second step.
        GameGlobal.curPlayer.Role_State = RoleState.Move;
        Run("wait 0.1");
        Assert.Equal(0, GameObject.Find("Bubble_Obj").transform.childCount);
    }

    [Fact]
    public void SoundsPlayOnTheCameraUnlessSwitchedOff()
    {
        Assert.Contains("plays Menu_1", Run("key H"));
        Assert.Contains("plays Menu_1", Run("click Task"));
        string printed = Run("click SubUI_Task_1/OptnBtn_Active");
        Assert.Contains("plays Btn_1", printed);
        Assert.Contains("plays GrUp_1", printed);
        Assert.Contains("plays Walk_1", Run("wait 1"));
        // With effects switched to Close, neither a key press nor a second of walking prints any
        // play line.
        GameGlobal.curPlayer.AudioEffect_Type = AudioEffectType.Close;
        Assert.DoesNotContain("plays", Run("key H", "wait 1"));
    }
}
