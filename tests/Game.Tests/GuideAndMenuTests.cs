/*
 * Plays the guide sequences, the comics, the help centre, the tabs and pop-ups through the game's
 * own commands, and checks what shows and what is saved. Guides(...) marks sequences done so a
 * test can start at a later guide. City IDs and saved flags decide which guide or comic appears.
 * Fresh with a reload checks that completion survives into a new run.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class GuideAndMenuTests : GameTest
{
    [Fact]
    public void TheFirstTaskGuideLeadsThroughItsStepsThenUnlocksTheMenus()
    {
        StartGame();
        Assert.Equal("　　点击任务分页，开通任务开始赚钱", Text("GuideUI/Tips"));
        // During the first guide, clicks on other menus and rows don't reach them.
        Assert.Contains("no click reaches", Run("click Quartermaster"));
        Assert.Contains("no click reaches", Run("click SubUI_Skill_3/TriOptionBtn", "click SubUI_AttackCity_5/TriOptionBtn", "click SubUI_Quartermaster_7/Icon"));
        Assert.Equal("500.0", Text("Money_2"));
        Assert.Equal("100.0", Text("Money_3"));
        Assert.Equal("1.8A", Text("Money_1"));
        // Each guided click moves the guided button on: OptnBtn_Active, then TskBtn, then
        // OptnBtn_G_Active.
        Run("click Task", "wait 0.1");
        Assert.Equal("OptnBtn_Active", GuideCtrl.Instance.GuidingBtnName);
        Run("click SubUI_Task_1/OptnBtn_Active", "wait 0.1");
        Assert.Equal("TskBtn", GuideCtrl.Instance.GuidingBtnName);
        Run("click SubUI_Task_1/TskBtn", "wait 0.1");
        Assert.Equal("OptnBtn_G_Active", GuideCtrl.Instance.GuidingBtnName);
        Assert.Equal("　　点击开通该任务的自动获取，让金币源源不断", Text("GuideUI/Tips"));
        Run("click OptnBtn_G_Active", "wait 0.1");
        // Finishing the last step removes the guide, marks sequence 0 done in the saved PlayerData
        // and frees the menus.
        Assert.Null(GameObject.Find("GuideUI"));
        Assert.Equal(1, GameGlobal.curPlayer.Guides[0]);
        Assert.Equal(GuideType.Null, GameGlobal.curPlayer.Guide_Type);
        Assert.DoesNotContain("no click reaches", Run("click Quartermaster"));
        Assert.Contains("\"Guides\":[1,0,0,0,0]", PlayerPrefs.GetString("PlayerData"));

        // A new run on the same data folder shows no guide, so the completion was saved.
        Run("key Escape", "key Escape");
        Fresh();
        Engine.LoadScene("Loading");
        Run("wait 3");
        Assert.Null(GameObject.Find("GuideUI"));
    }

    [Fact]
    public void LaterGuidesStartAtTheirCitiesAndConditions()
    {
        StartGame();
        Guides(1, 0, 0, 0, 0);
        GameGlobal.curPlayer.CityID = 2;
        // With the first sequence done, the Task_2 guide waits for city 3; city 2 shows nothing
        // even after 11 seconds.
        Run("click Quartermaster", "wait 11");
        Assert.Null(GameObject.Find("GuideUI"));
        GameGlobal.curPlayer.CityID = 3;
        Run("wait 11");
        Assert.Equal("Task", GuideCtrl.Instance.GuidingBtnName);
        Assert.Equal(GuideType.Task_2, GameGlobal.curPlayer.Guide_Type);

        Guides(1, 1, 0, 0, 0);
        GameGlobal.curPlayer.CityID = 5;
        Run("wait 0.1");
        Assert.Equal("Quartermaster", GuideCtrl.Instance.GuidingBtnName);
        Assert.Equal(GuideType.Quarmaster, GameGlobal.curPlayer.Guide_Type);
        Run("click Quartermaster", "wait 0.1");
        Assert.Equal("TriOptionBtn", GuideCtrl.Instance.GuidingBtnName);

        // With three done, city 10 shows nothing and city 11 starts the soldier guide once the
        // first soldier upgrade is made.
        Guides(1, 1, 1, 0, 0);
        GameGlobal.curPlayer.CityID = 10;
        Run("wait 0.1");
        Assert.Null(GameObject.Find("GuideUI"));
        GameGlobal.curPlayer.CityID = 11;
        Run("wait 0.1", "click Soldier", "wait 0.1", "click SubUI_Soldier_01/TriOptionBtn", "wait 0.1");
        Assert.Equal("　　升级军团，增加人数", Text("GuideUI/Tips"));
        Assert.Equal(GuideType.Soldier, GameGlobal.curPlayer.Guide_Type);

        Guides(1, 1, 1, 1, 0);
        Run("wait 0.1");
        Assert.Null(GameObject.Find("GuideUI"));
        // With four done, six S presses drain supplies until the supply guide's tip appears.
        for (int i = 0; i < 6; i++) Run("key S");
        Assert.Equal("　　补给跌到50%以下，军队战斗力会降低，及时补充会保持军队长久的战斗力", Text("GuideUI/Tips"));
    }

    [Fact]
    public void TheOpeningComicPlaysItsPanelsOnceAndTheLaterComicsWhenDue()
    {
        Engine.LoadScene("Loading");
        // Cartoon_1 shows at 1.5 seconds, and the next button stays disabled for about 2 more
        // seconds.
        Run("wait 1.5");
        Assert.Equal("Cartoon_1", Find<UITexture>("CartoonTexture").mainTexture.name);
        Assert.Equal(CartoonPlay.Playing, GameGlobal.curPlayer.Cartoon_Play);
        Assert.False(Find<UITexture>("ChangeCartoonBtn_Next").enabled);
        Run("wait 2");
        Assert.True(Find<UITexture>("ChangeCartoonBtn_Next").enabled);
        Run("click ChangeCartoonBtn_Next", "wait 0.5");
        // Half a second after the click, the texture is mid-fade, and by 1.1 seconds Cartoon_2
        // shows.
        Assert.InRange(Find<UITexture>("CartoonTexture").alpha, 0.3f, 0.7f);
        Run("wait 0.6");
        Assert.Equal("Cartoon_2", Find<UITexture>("CartoonTexture").mainTexture.name);
        Run("wait 2", "click ChangeCartoonBtn_Next", "wait 1.1");
        // After the last panel the comic closes, the state returns to Null and the shown names are
        // recorded.
        Assert.Null(GameObject.Find("CartoonUI"));
        Assert.Equal(CartoonPlay.Null, GameGlobal.curPlayer.Cartoon_Play);
        Assert.Equal(new[] { "Cartoon_1", "Cartoon_2" }, GameGlobal.curPlayer.CartoonNames);

        NoGuides();
        // With no guides pending, city 101 starts Cartoon_rB_1.
        GameGlobal.curPlayer.CityID = 101;
        Run("wait 0.1");
        Assert.Equal("Cartoon_rB_1", Find<UITexture>("CartoonTexture").mainTexture.name);

        // A new run with PlayerPrefs cleared, rebirth count 2 and city 101 shows no comic on
        // entry; the attack-city comic comes only from a direct call.
        Fresh();
        PlayerPrefs.DeleteAll();
        GameGlobal.curPlayer.ReBornCount = 2;
        GameGlobal.curPlayer.CityID = 101;
        Engine.LoadScene("Game");
        Run("wait 0.5");
        Assert.Null(GameObject.Find("CartoonUI"));
        CartoonCtrl.Instance.Cartoon_UnLockAttackCity();
        Assert.Equal("Cartoon_Ac_1", Find<UITexture>("CartoonTexture").mainTexture.name);
    }

    [Fact]
    public void TheHelpCentreShowsHelpTheGalleryAndTheSoundSwitchAndStepsBack()
    {
        StartGame();
        // The config button does nothing while a guide runs; clicked twice afterwards, it still
        // yields one help centre.
        Run("click ConfigBtn");
        Assert.Null(GameObject.Find("UI_Config"));
        NoGuides();
        Run("click ConfigBtn", "click ConfigBtn");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_HelpCenter>());
        Run("click HelpBtn", "click HelpList/2");
        Assert.NotNull(GameObject.Find("HelpContent_2"));
        Run("click HelpContent_2/2");
        Assert.Null(GameObject.Find("HelpContent_2"));
        Run("click BackBtn", "click GalleryBtn", "wait 0.2");
        Assert.Equal(6, GameObject.Find("UI_Config/Gallery").transform.childCount);
        Assert.Equal("I", Text("Gallery/1/Name"));
        Assert.Equal("II", Text("Gallery/2/Name"));
        Assert.NotNull(GameObject.Find("Gallery/3/Lock"));
        // The locked gallery item opens nothing, and a second click on item 1 leaves its view
        // open.
        Run("click Gallery/3", "click Gallery/1", "click Gallery/1");
        Assert.Null(GameObject.Find("UI_GalleryView_3"));
        Assert.NotNull(GameObject.Find("UI_GalleryView_1"));
        Run("click UI_GalleryView_1/CloseBtn");
        Assert.Null(GameObject.Find("UI_GalleryView_1"));
        Run("click BackBtn", "click AudioBtn");
        Assert.Equal(AudioEffectType.Close, GameGlobal.curPlayer.AudioEffect_Type);
        Assert.Null(GameObject.Find("Label_Open"));
        Assert.NotNull(GameObject.Find("Label_Close"));
        Run("click BackBtn");
        Assert.Null(GameObject.Find("UI_Config"));
    }

    [Fact]
    public void TabsShowTheirPanelRefreshScrollAndClosePopUps()
    {
        StartGame();
        NoGuides();
        GameGlobal.ChangeMoney_1("1.0B");
        // After the Quartermaster tab is chosen, its panel is at alpha 1, the task panel at 0, and
        // clicking it again keeps it on.
        Run("click SubUI_Task_1/OptnBtn_Active", "click SubUI_Task_2/OptnBtn_Active", "click Quartermaster");
        Assert.Equal(1f, Find<UIPanel>("Supply_Quartermaster").alpha);
        Assert.Equal(0f, Find<UIPanel>("Supply_Task").alpha);
        Assert.False(Find<UIToggle>("Task").value);
        Run("click Quartermaster");
        Assert.True(Find<UIToggle>("Quartermaster").value);

        // A pending Task refresh message with a 0.5 reduction makes the Task tab redraw the cost
        // as 85.0, half of 170.0, and consumes the message.
        GameGlobal.curPlayer.GradeUp_Cost_Reduce = 0.5f;
        Config.UI_Refresh.Messages["Task"] = 1;
        Run("click RoleBtn");
        Assert.NotNull(GameObject.Find("Supply_Role"));
        Run("click Task");
        Assert.Equal("[FFD700]85.0", Text("SubUI_Task_1/OptnBtn_Active/Cost"));
        Assert.False(Config.UI_Refresh.Messages.ContainsKey("Task"));
        Assert.Contains("Supply_Task clip=0,-110", Run("show Supply_Task"));
        Assert.Null(GameObject.Find("Supply_Role"));
    }

    [Fact]
    public void APopUpOpensOnceNotDuringAGuideAndAMissingOneFailsWithItsName()
    {
        StartGame();
        GameGlobal.InitErrorTips();
        // A second InitErrorTips call adds no second pop-up; the one shown sits under UI Root.
        GameGlobal.InitErrorTips();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "ErrorTips");
        Assert.Same(GameObject.Find("UI Root").transform, GameObject.Find("ErrorTips").transform.parent);
        Run("click ErrorTips/CloseBtn");
        Assert.Null(GameObject.Find("ErrorTips"));
        // Opening an unknown view throws, naming it in the message.
        var error = Assert.Throws<Exception>(() => CloseAndOpen.Instance.OpenInterFace("NoSuchView"));
        Assert.Equal("OpenInterFace rs == null NoSuchView", error.Message);

        GameGlobal.ShowGUITips("网络错误");
        Assert.Contains("网络错误", Run("wait 0.1", "show gui"));
        // An empty tip clears the earlier text from the shown GUI.
        GameGlobal.ShowGUITips(string.Empty);
        Assert.DoesNotContain("网络错误", Run("wait 0.1", "show gui"));
    }
}
