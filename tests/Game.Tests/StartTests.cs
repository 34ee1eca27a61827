/*
 * Starts the game from the Loading scene in several ways and checks what follows: the first HUD,
 * the enter-count request with and without a local server process, quitting, and saves.
 * StartUntilAnswered waits in real time for the network outcome. SaveTime backdates the stored
 * save so that a restart or resume sees time passing. The later tests build on saves written by
 * Escape, pause or the explicit file writes.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityHost;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewPlayerSeesTheHudAndRowsAndTheHeroWalks()
    {
        // Capture returns what was printed while the scene loaded, which includes the logo movie
        // being played.
        Assert.Contains("Movie: Hammer_LOGO.mp4", Capture(() => Engine.LoadScene("Loading")));
        Run("wait 2");
        Assert.Equal("1.8A", Text("Money_1"));
        Assert.Equal("500.0", Text("Money_2"));
        Assert.Equal("100.0", Text("Money_3"));
        Assert.Equal("1-1", Text("CityCount"));
        Assert.Equal("城池1", Text("CityName"));
        Assert.Equal("1000/[00ff00]1000[-]", Text("CurSoliderNum"));
        // Every supply bar starts full, and the three detail lists hold 5, 8 and 4 rows.
        Assert.All(new[] { "Progress_Weapon", "Progress_Armor", "Progress_Food", "Progress_Soldier" }, bar => Assert.Equal(1f, Find<UISprite>(bar).fillAmount));
        Assert.Equal(5, GameObject.Find("Detail_Task").transform.childCount);
        Assert.Equal(8, GameObject.Find("Detail_Quartermaster").transform.childCount);
        Assert.Equal(4, GameObject.Find("Detail_Solider").transform.childCount);
        Assert.Equal("巡逻", Text("SubUI_Task_1/Name"));

        // Clicks through both cartoon pages. After that, the hero must move more than 50 units to
        // the right within half a second.
        Run("wait 2", "click ChangeCartoonBtn_Next", "wait 3", "click ChangeCartoonBtn_Next", "wait 1.5");
        Transform hero = GameObject.Find("Hero_00_move").transform;
        float before = hero.localPosition.x;
        Run("wait 0.5");
        Assert.True(hero.localPosition.x > before + 50f);
    }

    /// <summary>Starts the game and runs frames until the enter-count request has been answered.</summary>
    static string StartUntilAnswered(string answer)
    {
        // The reply arrives outside game frames, so the loop sleeps 20 ms between short 0.025 s
        // frames, up to 200 times, until the answer text appears. The collected output is returned
        // even when it never appears, and the callers assert on it.
        Engine.LoadScene("Loading");
        string printed = Run("wait 1.5");
        for (int i = 0; i < 200 && !printed.Contains(answer); i++) { Thread.Sleep(20); printed += Run("wait 0.025"); }
        return printed;
    }

    [Fact]
    public void TheEnterCountPacketReachesTheServerAndTheReplyIsLogged()
    {
        // The server runs from the test output folder with its output redirected. Reading its
        // first line makes sure it listens before the game sends anything.
        var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "GameServer.dll")
            { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
        try
        {
            Assert.StartsWith("Game server stand-in listening on http://127.0.0.1:10000/", server.StandardOutput.ReadLine());
            string printed = StartUntilAnswered("----");
            // The game logs a numeric reply before the packet name, and the server prints the
            // packet it received. The date key has no zero padding, so month 3 is written as 3,
            // not 03.
            Assert.Matches(@"\d+----AnalyticsEvent_CMD", printed);
            string today = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
            Assert.Equal("AnalyticsEvent_CMD {\"GameName\":\"GuYou\",\"EventList\":{\"" + today + "\":1,\"EnterCount\":1},\"userID\":0,\"GameType\":\"\",\"type\":6,\"JsonStr\":\"\"}",
                server.StandardOutput.ReadLine());
        }
        finally { server.Kill(); server.WaitForExit(); }
    }

    [Fact]
    public void WithoutTheServerTheFailedRequestIsLoggedAndTheGameGoesOn()
    {
        // Without a server the request fails and no exception is printed. Play then continues, and
        // task 1 costs 0.2A of the first currency (1.8A to 1.6A).
        Assert.DoesNotContain("Exception", StartUntilAnswered("failed"));
        Run("wait 2", "click ChangeCartoonBtn_Next", "wait 3", "click ChangeCartoonBtn_Next", "wait 1.5", "click Task", "click SubUI_Task_1/OptnBtn_Active");
        Assert.Equal("1.6A", Text("Money_1"));
        Assert.Equal("Lv.1", Plain(Text("SubUI_Task_1/Level")));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogBackClosesItAndQuitSaves()
    {
        StartGame();
        // An unknown key and a non-numeric wait both make Program.Run return false. Because of the
        // ||, the second command runs only if the first returned false.
        Assert.False(Program.Run("key B") || Program.Run("wait abc"));
        Run("key Escape");
        Assert.NotNull(GameObject.Find("UI_QuitGame"));
        Run("click BackBtn");
        Assert.Null(GameObject.Find("UI_QuitGame"));
        // The first Escape opens the dialog, and the second one quits and leaves a save behind.
        Run("key Escape", "key Escape");
        Assert.True(Host.Quitted);
        Assert.True(PlayerPrefs.HasKey("PlayerData"));

        Fresh();
        // After a fresh start, the dialog's quit button also quits.
        StartGame();
        Run("key Escape", "click QuitBtn");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void ASecondStartRestoresTheSaveAndPaysTheOfflineIncome()
    {
        StartGame();
        Run("click SubUI_Task_1/OptnBtn_Active", "click OptnBtn_D_Active");
        Assert.Equal("1.6A", Text("Money_1"));
        Assert.Equal("450.0", Text("Money_2"));
        Run("key Escape", "key Escape");
        // The save time is moved back three hours. The restart below then credits offline income:
        // over 100.0A, past city 10, with the auto task kept.
        SaveTime(DateTime.Now.AddHours(-3));

        Fresh();
        string printed = StartUntilAnswered("failed");
        Assert.DoesNotContain("Exception", printed);
        Assert.Contains("Request to http://127.0.0.1:10000/", printed);
        Assert.Equal(1, GameGlobal.curPlayer.CurAutoTask);
        Assert.Equal(0f, HeroData.Attack_Percent);
        Assert.Equal("Lv.1", Plain(Text("SubUI_Task_1/Level")));
        Assert.True(GameGlobal.NumCompareTo(Text("Money_2"), "450"));
        Assert.True(GameGlobal.NumCompareTo(Text("Money_1"), "100.0A"));
        Assert.True(GameGlobal.curPlayer.CityID > 10);
    }

    static void SaveTime(DateTime time)
    {
        var save = JsonConvert.DeserializeObject<PlayerData>(PlayerPrefs.GetString("PlayerData"));
        // The "o" format writes a round-trip timestamp. All other save fields pass through
        // PlayerData unchanged.
        save.LastT = time.ToString("o");
        PlayerPrefs.SetString("PlayerData", JsonConvert.SerializeObject(save));
    }

    [Fact]
    public void PauseSavesResumeReloadsAndKeyFDeletesTheSave()
    {
        StartGame();
        // Pause writes the save, so the task level reaches it.
        Run("click SubUI_Task_1/OptnBtn_Active", "pause");
        Assert.Contains("\"Level\":1", PlayerPrefs.GetString("PlayerData"));
        // The in-memory change to 7 is thrown away on resume, because the save is read back and
        // restores 500.000.
        GameGlobal.curPlayer.CurMoney_2 = GameGlobal.Money_Tool("7");
        SaveTime(DateTime.Now.AddSeconds(-0.3));
        Run("resume", "wait 0.1");
        Assert.Equal("500.000", GameGlobal.curPlayer.CurMoney_2.GetMoney());
        Assert.Equal("1-1", Text("CityCount"));
        Run("pause");
        // A gap of 0.3 s leaves the city at 1-1, and a gap of 1.3 s moves it to 1-2.
        SaveTime(DateTime.Now.AddSeconds(-1.3));
        Run("resume", "wait 0.1");
        Assert.Equal("1-2", Text("CityCount"));
        Assert.Equal("1.8A", Text("Money_1"));
        // Key F removes the save both from PlayerPrefs and from the PlayerPrefs.json file on disk.
        Run("key F");
        Assert.False(PlayerPrefs.HasKey("PlayerData"));
        Assert.DoesNotContain("PlayerData", File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json")));
    }

    [Fact]
    public void PlayerWritesTheSaveToAFileAndReadsItBack()
    {
        StartGame();
        // SetPrefs fills PlayerData. The two-argument write goes to the given path, and the
        // one-argument write goes to Resources/Data/PlayerPref.txt.
        GameGlobal.SetPrefs();
        string save = PlayerPrefs.GetString("PlayerData");
        string path = Path.Combine(Data, "save.txt");
        Player.Instance.WritePrefsFile(path, save);
        Player.Instance.WritePrefsFile(save);
        Assert.Equal(save, File.ReadAllText(Path.Combine(Data, "Resources", "Data", "PlayerPref.txt")).Trim());
        GameGlobal.curPlayer.CityID = 9;
        // LoadComplete is cleared so the loop below waits for this load and not an earlier one.
        // CityID is changed to 9 so the value 1 read back from the file is visible.
        Loading.LoadComplete = false;
        Player.Instance.LoadPrefsFile("file://" + path);
        // The file is read in the background, in real time.
        for (int i = 0; i < 200 && !Loading.LoadComplete; i++) { Thread.Sleep(10); Run("wait 0.025"); }
        // This confirms that the loop ended because the load finished and not because it hit the
        // 200 limit.
        Assert.True(Loading.LoadComplete);
        Assert.Equal(1, GameGlobal.curPlayer.CityID);
    }
}
