/*
 * Loads the debug scene test and the Shooting scene through Engine.LoadScene and drives them with
 * gui, type, key and wait commands. The tests check the rate counters, starting play from a typed
 * city and coin amount, wiping the save, and a bullet's flight.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class DebugSceneTests : GameTest
{
    [Fact]
    public void TheDebugPanelStepsTheRatesAndStartsTheGameAtTheTypedCityAndCoins()
    {
        Assert.Contains("ConcreteStrategyB", Capture(() => Engine.LoadScene("test")) + Run("wait 0.1"));
        Run("gui All", "gui All", "gui Attack", "gui Move", "gui Task");
        Assert.Equal(9, test.all_rate);
        Assert.Equal(2, test.attack_rate);
        Assert.Equal(2, test.move_rate);
        Assert.Equal(13, test.task_rate);
        for (int i = 0; i < 10; i++) Run("gui All", "gui Attack", "gui Task");
        Assert.Equal(25, test.all_rate);
        Assert.Equal(5, test.attack_rate);
        Assert.Equal(25, test.task_rate);
        Assert.Contains("[25] [5] [5] [25]", Run("wait 0.1", "show gui"));

        // A city of x is refused: Done leaves the debug panel shown with the same rates.
        Run("type 1 x", "gui Done", "wait 0.1");
        Assert.Contains("[25] [5] [5] [25]", Run("show gui"));
        // City 3 and coins 2.5B are accepted: play starts in 城池3 showing 2.5B, and the panel draws
        // nothing more.
        Run("type 1 3", "type 2 2.5B", "gui Done", "wait 2");
        Assert.Equal("城池3", Text("CityName"));
        Assert.Equal("2.5B", Text("Money_1"));
        Assert.Equal(string.Empty, Run("show gui").Trim());
        Assert.Equal(1000f, HeroData.Instance.MoveSpeed);
    }

    [Fact]
    public void ClearDeletesTheSaveAndItsFileThenLoads()
    {
        PlayerPrefs.SetString("PlayerData", "{}");
        string file = Path.Combine(Application.persistentDataPath, "PlayerPref.txt");
        Engine.LoadScene("test");
        Run("wait 0.1", "key C");
        Assert.Equal("ss", File.ReadAllText(file).Trim());
        Run("gui Clear", "wait 0.1");
        Assert.False(PlayerPrefs.HasKey("PlayerData"));
        Assert.False(File.Exists(file));
        Assert.NotNull(GameObject.Find("Loading"));
    }

    [Fact]
    public void KeyAShootsABulletThatFliesToZ8AndIsDestroyed()
    {
        Engine.LoadScene("Shooting");
        GameObject.Find("Hero").transform.localPosition = new Vector3(2, 1, 0);
        Run("key A");
        Transform bullet = GameObject.Find("Bullet(Clone)").transform;
        // The bullet appears 1.5 ahead of the hero along z, keeping the hero's x and y.
        Assert.Equal(new Vector3(2, 1, 1.5f), bullet.localPosition);
        Run("wait 0.5");
        Assert.InRange(bullet.localPosition.z, 4f, 5.5f);
        Assert.Equal(2f, bullet.localPosition.x);
        Assert.Equal(1f, bullet.localPosition.y);
        Run("wait 0.6");
        // Destroyed by now, so Unity-style equality makes it compare equal to null.
        Assert.True(bullet == null);
    }
}
