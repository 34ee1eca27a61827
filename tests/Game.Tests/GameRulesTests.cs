/*
 * Checks the game's unit-suffixed number arithmetic on GameGlobal and the MoneyTool money type
 * with fixed inputs and expected outputs. A is 1000 and B is 1,000,000 here, as Num(1.5f, "B") =
 * 1,500,000 shows. HeroDataTests checks how army and hero attack combine into attack power.
 */
using Common;
using UnityEngine;
using Xunit;

public class NumberRulesTests : GameTest
{
    [Fact]
    public void NumConvertsBothWays()
    {
        // Num turns a value and unit into a plain long, and a long back into the shortest unit
        // form with one decimal.
        Assert.Equal(1500000L, GameGlobal.Num(1.5f, "B"));
        Assert.Equal(7L, GameGlobal.Num(7f, "0"));
        Assert.Equal("1.5B", GameGlobal.Num(1500000L));
        Assert.Equal("999.0", GameGlobal.Num(999L));
    }

    [Fact]
    public void CorrectFormAndUnitParsing()
    {
        // CorrectForm moves down a unit when the value is below 1 (0.5B becomes 500.0A), drops the
        // @ suffix and strips spaces; IsIntNum throws on an empty string.
        Assert.Equal("500.0A", GameGlobal.CorrectForm("0.5B"));
        Assert.Equal("12.0", GameGlobal.CorrectForm("12"));
        Assert.Equal("3.0", GameGlobal.CorrectForm("3.0@"));
        Assert.Equal("1.5A", GameGlobal.CorrectForm(" 1.5 A"));
        Assert.True(GameGlobal.IsIntNum("12"));
        Assert.False(GameGlobal.IsIntNum("1.0A"));
        Assert.Throws<ArgumentOutOfRangeException>(() => GameGlobal.IsIntNum(string.Empty));
        Assert.Equal("2.5", GameGlobal.Num_Str("2.5C"));
        Assert.Equal("C", GameGlobal.UnitStr("2.5C"));
    }

    [Fact]
    public void AdditionRenormalisesTheUnit()
    {
        float num = 900f; string unit = "A";
        // Adding "200" to 900A gives 900.2A; adding 199.8A then reaches 1100A, renormalised to
        // 1.1B; subtracting 1.1B leaves unit @.
        GameGlobal.Num_Addition(ref num, ref unit, "200");
        Assert.Equal(900.2f, num);
        Assert.Equal("A", unit);
        GameGlobal.Num_Addition(ref num, ref unit, "199.8A");
        Assert.Equal(1.1f, MathF.Round(num, 3));
        Assert.Equal("B", unit);
        GameGlobal.Num_Addition(ref num, ref unit, "-1.1B");
        Assert.Equal("@", unit);
        Assert.Equal("1.1B", GameGlobal.Num_Addition("900A", "200A"));
        Assert.Equal("0", GameGlobal.Num_Addition("1", "-1"));
        Assert.Equal("500", GameGlobal.Num_Addition("1A", "-0.5A"));
    }

    [Fact]
    public void MultiplicationAndDivision()
    {
        float num = 500f; string unit = "A";
        // 500A × 4 = 2000A, carried up to 2B; × 3 gives 6B with no carry.
        GameGlobal.Num_Multiply(ref num, ref unit, 4f);
        Assert.Equal(2f, num);
        Assert.Equal("B", unit);
        GameGlobal.Num_Multiply(ref num, ref unit, 3f);
        Assert.Equal(6f, num);
        Assert.Equal("B", unit);
        Assert.Equal("500.0", GameGlobal.Num_Multiply("2.0A", 0.25f));
        Assert.Equal("1.8B", GameGlobal.Num_Multiply("900A", 2f));
        Assert.Equal("0.5", GameGlobal.Num_Multiply("0.5", 1f));
        // 6B / 2A is 6,000,000 / 2000 = 3000, written 3.0A; 4A / 2A writes 2.0@, while 1A / 2A
        // writes 0.5.
        Assert.Equal("3.0A", GameGlobal.Num_Division("6B", "2A"));
        Assert.Equal("2.0@", GameGlobal.Num_Division("4A", "2A"));
        Assert.Equal("0.5", GameGlobal.Num_Division("1A", "2A"));
    }

    [Fact]
    public void CompareLooksAtUnitsFirst()
    {
        // Equal values compare true by default and false with the third argument false; 0.5B
        // against 600A is false, since 500,000 < 600,000.
        Assert.True(GameGlobal.NumCompareTo("1.5B", "999A"));
        Assert.True(GameGlobal.NumCompareTo("5A", "5A"));
        Assert.False(GameGlobal.NumCompareTo("5A", "5A", false));
        Assert.False(GameGlobal.NumCompareTo("0.5B", "600A"));
        Assert.True(GameGlobal.NumCompareTo("10", "-5"));
        Assert.False(GameGlobal.NumCompareTo("999", "1A"));
    }

    [Fact]
    public void MoneyToolAddAndJiaOrJianKeepTheDecimalsWithTheNotEnoughPath()
    {
        // Sums keep three decimals: 0.94696975 + 1.5 gives 2.447, and 1A − 2A gives 0.000.
        Assert.Equal("2.000A", GameGlobal.MoneyTool_Add("1.5A", "500").GetMoney());
        Assert.Equal("1.020A", GameGlobal.MoneyTool_Add("1.000A", "20").GetMoney());
        Assert.Equal("2.447", GameGlobal.MoneyTool_Add("0.94696975", "1.5").GetMoney());
        Assert.Equal("5.000", GameGlobal.MoneyTool_Add(string.Empty, "5").GetMoney());
        Assert.Equal("0.000", GameGlobal.MoneyTool_Add("1A", "-2A").GetMoney());
        var money = new MoneyTool("1", "A");
        // With enough money JiaOrJian changes and returns the same instance; without enough it
        // returns a new one at 0.000 and leaves the original at 500.000.
        Assert.Same(money, GameGlobal.MoneyTool_JiaOrJian(money, "-500"));
        Assert.Equal("500.000", money.GetMoney());
        MoneyTool poor = GameGlobal.MoneyTool_JiaOrJian(money, "-1A");
        Assert.NotSame(money, poor);
        Assert.Equal("0.000", poor.GetMoney());
        Assert.Equal("500.000", money.GetMoney());
        Assert.Equal("2.500A", GameGlobal.MoneyTool_JiaOrJian(money, "2A").GetMoney());
        var copy = GameGlobal.Money_Tool("0");
        GameGlobal.MoneyTool_Copy(copy, GameGlobal.Money_Tool("231.1F"));
        Assert.Equal("231.100F", copy.GetMoney());
    }

    [Fact]
    public void RestTimeAndUtfCodes()
    {
        // Mode 1 gives hours (7200 s is 2.0), mode 2 minutes (90 s is 1.5), the default seconds,
        // mode 4 an empty string; ConvertUtf joins character codes with hyphens, and FormUtf
        // reverses it.
        Assert.Equal("2.0", GameGlobal.ShowRestTime(7200f, 1));
        Assert.Equal("1.5", GameGlobal.ShowRestTime(90f, 2));
        Assert.Equal("90", GameGlobal.ShowRestTime(90f));
        Assert.Equal(string.Empty, GameGlobal.ShowRestTime(90f, 4));
        Assert.Equal("65-66-20013", GameGlobal.ConvertUtf("AB中"));
        Assert.Equal("AB中", GameGlobal.FormUtf("65-66-20013"));
    }
}

public class HeroDataTests : GameTest
{
    [Fact]
    public void AttackPowerAddsTheArmyAndMultipliesTheRates()
    {
        // A HeroCtrl on an object named UI Root is what the ArmyDamagePlus switch below is set on.
        var heroCtrl = new GameObject("UI Root").AddComponent<HeroCtrl>();
        GameGlobal.curPlayer.attack_plus_1 = 1f;
        GameGlobal.curPlayer.attack_plus_2 = 1f;
        Assert.Equal("10.0A", HeroData.Instance.ArmyAttack);
        Assert.Equal("11.0A", HeroData.Instance.AttackPower);
        HeroData.Instance.AttackPercent_2 = 1f;
        Assert.Equal("21.0A", HeroData.Instance.AttackPower);
        heroCtrl.ArmyDamagePlus = true;
        GameGlobal.curPlayer.AttackCity_Attack_4_DamagePlus = 0.5f;
        Assert.Equal("30.0A", HeroData.Instance.ArmyAttack);
        GameGlobal.curPlayer.ToTalAttack_Rate = 1f;
        Assert.Equal("62.0A", HeroData.Instance.AttackPower);
        // With no soldiers, army attack is "0" and attack power 2.0A; attack_plus_2 at 0 then
        // brings power to 0.0.
        GameGlobal.curPlayer.CurSoldierNum = 0;
        Assert.Equal("0", HeroData.Instance.ArmyAttack);
        Assert.Equal("2.0A", HeroData.Instance.AttackPower);
        GameGlobal.curPlayer.attack_plus_2 = 0f;
        Assert.Equal("0.0", HeroData.Instance.AttackPower);
    }
}
