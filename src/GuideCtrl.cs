/*
 * Drives a step-by-step tutorial for five stages (task, second task, quartermaster, soldier and
 * supply), each made of numbered steps that highlight one button. Every frame, Update asks the
 * shared Config.Guide singleton which stages are eligible and shows the first pending step of each
 * eligible stage through CreateGuide, unless a step is already showing. The shown step records its
 * button name and 1-based Index. When UI code reports a click through CanCompleteGuide,
 * CompleteGuide(GuideType) flags that step done, or closes the whole stage on its last step, then
 * hides the guide so Update can offer the next step.
 */
using static Config;
using UnityEngine;

public class GuideCtrl : MonoBehaviour
{
    #region 引导UI
    /// <summary>
    /// 引导UI
    /// </summary>
    public GameObject GuideUI;
    /// <summary>
    /// 引导特效
    /// </summary>
    public ParticleSystem GuidePar;
    /// <summary>
    /// 引导面板
    /// </summary>
    public UILabel Tips;
    #endregion

    #region 引导编号
    /// <summary>
    /// 任务1引导
    /// </summary>
    private int[] Task_1_GuideIndexes = new int[] { 0, 0, 0, 0 };
    /// <summary>
    /// 任务2引导
    /// </summary>
    private int[] Task_2_GuideIndexes = new int[] { 0, 0 };
    /// <summary>
    /// 军需官
    /// </summary>
    private int[] QuarmasterGuideIndexes = new int[] { 0, 0, 0 };
    /// <summary>
    /// 士兵
    /// </summary>
    private int[] SoldierGuideIndexes = new int[] { 0, 0, 0 };
    /// <summary>
    /// 补给
    /// </summary>
    private int[] ResourceGuideIndexes = new int[] { 0, 0, 0, 0 };
    #endregion

    #region 引导Position
    /// <summary>
    /// 任务1引导Position
    /// </summary>
    private Vector3[] Task_1_GuidePos = new Vector3[] { 
        new Vector3(-225, -530, 0), 
        new Vector3(250, -90, 0),
        new Vector3(-30, -80, 0),
        new Vector3(275, 30, 0)};
    /// <summary>
    /// 任务1引导UIPosition
    /// </summary>
    private Vector3[] Task_1_GuideUIPos = new Vector3[] { 
        new Vector3(-115, -410, 0),
        new Vector3(120, 35, 0),
        new Vector3(000, 35, 0) ,
        new Vector3(120, 140, 0) };
    /// <summary>
    /// 任务2引导Position
    /// </summary>
    private Vector3[] Task_2_GuidePos = new Vector3[] { new Vector3(-225, -530, 0), new Vector3(250, -90, 0) };
    /// <summary>
    /// 任务2引导UIPosition
    /// </summary>
    private Vector3[] Task_2_GuideUIPos = new Vector3[] { new Vector3(-115, -410, 0), new Vector3(120, 35, 0) };
    /// <summary>
    /// 军需官引导Position
    /// </summary>
    private Vector3[] QuarmasterGuidePos = new Vector3[] { 
        new Vector3(-125, -530, 0),
        new Vector3(250, -100, 0),
        new Vector3(250, -320, 0) };
    /// <summary>
    /// 军需官引导UIPosition
    /// </summary>
    private Vector3[] QuarmasterGuideUIPos = new Vector3[] { 
        new Vector3(-115, -410, 0),
        new Vector3(120, 35, 0),
        new Vector3(120, -220, 0)};
    /// <summary>
    /// 士兵引导Position
    /// </summary>
    private Vector3[] SoliderGuidePos = new Vector3[] { 
        new Vector3(75, -530, 0),
        new Vector3(250, -330, 0),
        new Vector3(250, -110, 0) };

    /// <summary>
    /// 士兵引导UIPosition
    /// </summary>
    private Vector3[] SoliderGuideUIPos = new Vector3[] { 
        new Vector3(50, -410, 0),
        new Vector3(120, 35, 0),
        new Vector3(120, -5, 0)};
    /// <summary>
    /// 补给引导Position
    /// </summary>
    private Vector3[] ResourceGuidePos = new Vector3[] { 
        new Vector3(-125, -530, 0),
        new Vector3(250, 0, 0),
        new Vector3(250, -220, 0),
        new Vector3(250, -440, 0)};
    /// <summary>
    /// 补给引导UIPosition
    /// </summary>
    private Vector3[] ResourceGuideUIPos = new Vector3[] {
        new Vector3(-115, -410, 0),
        new Vector3(120, 135, 0),
        new Vector3(120, -80, 0),
        new Vector3(120, -300, 0)};
    #endregion

    /// <summary>
    /// 引导提示
    /// </summary>
    private string tips = string.Empty;
    /// <summary>
    /// 当前进行的引导按钮
    /// </summary>
    private string m_GuidingName = string.Empty;
    /// <summary>
    /// 必须保证直接引导顺序运行
    /// </summary>
    private int m_index = 0;
    /// <summary>
    /// Button name whose click finishes the step on screen; CanCompleteGuide compares incoming
    /// names against it, and the parameterless CompleteGuide clears it to empty.
    /// </summary>
    public string GuidingBtnName { get { return m_GuidingName; } set { m_GuidingName = value; } }
    /// <summary>
    /// 1-based number of the step last shown. CompleteGuide writes the done flag at Index - 1 and
    /// compares Index with the array length to detect the final step, and CreateGuide treats Index
    /// 1 as the opening step of a stage.
    /// </summary>
    public int Index { get { return m_index; } set { m_index = value; } }
    private bool m_Guiding = false;
    /// <summary>
    /// True from the moment a step is shown until CompleteGuide(GuideType) runs. Every step check
    /// in Update requires it to be false, so at most one step across all stages is on screen at a
    /// time.
    /// </summary>
    public bool Guiding { get { return m_Guiding; } set { m_Guiding = value; } }
    private static GuideCtrl instance;
    /// <summary>
    /// Lock object used only by the Instance getter.
    /// </summary>
    private static object ob = new object();
    /// <summary>
    /// 获取该类的实例
    /// </summary>
    public static GuideCtrl Instance
    {
        //双锁定
        get
        {
            // The outer null check skips the lock once the instance is known, and the inner check
            // keeps a second thread from looking it up again after waiting on the lock.
            if (instance == null)
            {
                lock (ob)
                {
                    if (instance == null)
                    {
                        // The component must sit on the GameObject named "UI Root". If that object
                        // is missing, instance stays null, the getter returns null, and the next
                        // access searches again.
                        GameObject go = GameObject.Find("UI Root");
                        if (go != null)
                            instance = go.GetComponent<GuideCtrl>();
                    }
                }
            }
            return instance;
        }
    }
    void Update()
    {
        // While the player's cartoon is playing, no stage is evaluated, so no new step can appear.
        if (GameGlobal.curPlayer.Cartoon_Play == CartoonPlay.Playing) return;

        #region Task_1
        // Stage 1 holds the two Task_2 steps. It is a separate if, so the stage 0 block below is
        // still evaluated in the same frame.
        if (Config.Guide.Instance.CanGuide(1))
        {
            // default(GuideType) is Null, so this branch runs while no guide is active. Once the
            // Task_2 step sets Guide_Type to Task_2, the check keeps passing for its second step.
            if (GameGlobal.curPlayer.Guide_Type == default(GuideType) || GameGlobal.curPlayer.Guide_Type == GuideType.Task_2)
            {
                // StartLevel lives on the shared Config.Guide instance, and each stage block
                // overwrites it. It is set right before the parameterless CanGuide() so that check
                // sees this stage's value.
                Config.Guide.Instance.StartLevel = 6;//初始化标志
                if (Config.Guide.Instance.CanGuide())
                {
                    // StartCountTime is called on every frame in which this stage is eligible, and
                    // steps are offered only once GameCtrl's CTime exceeds 10.
                    GameCtrl.Instance.StartCountTime("Task");
                    if (GameCtrl.Instance.CTime > 10)
                    {
                        // The else-if chain offers the lowest step whose flag is still 0. Step 0
                        // must be completed before step 1 can appear.
                        if (!Guiding && CanGuide(0, GuideType.Task_2))
                        {
                            tips = "　　金钱是一切的基础，有空闲时间赶紧做任务赚钱";
                            GuidingBtnName = "Task";
                            Index = 1;
                            Guiding = true;
                            GameGlobal.curPlayer.Guide_Type = GuideType.Task_2;
                            // Index - 1 maps the 1-based step number onto the matching highlight
                            // and UI position entries. For example, Index 1 reads
                            // Task_2_GuidePos[0] and Task_2_GuideUIPos[0].
                            CreateGuide(tips, Task_2_GuidePos[Index - 1], Task_2_GuideUIPos[Index - 1]);
                        }
                        else if (!Guiding && CanGuide(1, GuideType.Task_2))
                        {
                            tips = "　　升级任务可以赚取更多金钱";
                            GuidingBtnName = "OptnBtn_Active";
                            Index = 2;
                            Guiding = true;
                            GameGlobal.curPlayer.Guide_Type = GuideType.Task_2;
                            // The task panel's drag setting is changed here and set back with true
                            // when stage 1 ends in CompleteGuide. ConstrainPanel with 0 is applied
                            // to the same panel before the step shows.
                            GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Task, false);
                            GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Task, 0);
                            CreateGuide(tips, Task_2_GuidePos[Index - 1], Task_2_GuideUIPos[Index - 1]);
                        }
                    }
                }
            }
        }

        // Stages 0, 2 and 3 form one if/else-if chain. The quartermaster and soldier stages are
        // considered only in frames where stage 0 is not eligible.
        if (Config.Guide.Instance.CanGuide(0))
        {
            Config.Guide.Instance.StartLevel = 1;//初始化标志
            if (Config.Guide.Instance.CanGuide())
            {
                // Guide_Type is set on every frame the stage passes, even before a step is shown.
                // This makes CanCompleteGuide dispatch to the Task_1 flags.
                GameGlobal.curPlayer.Guide_Type = GuideType.Task_1;
                if (!Guiding && CanGuide(0, GuideType.Task_1))
                {
                    tips = "　　点击任务分页，开通任务开始赚钱";
                    GuidingBtnName = "Task";
                    Index = 1;
                    Guiding = true;
                    CreateGuide(tips, Task_1_GuidePos[Index - 1], Task_1_GuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(1, GuideType.Task_1))
                {
                    tips = "　　开通任务资格，根据任务时间的不同获得一定的金钱";
                    GuidingBtnName = "OptnBtn_Active";
                    Index = 2;
                    Guiding = true;
                    // Drag on the task panel changes here for step 2 and is set back with true
                    // when step 3 completes.
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Task, false);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Task, 0);
                    CreateGuide(tips, Task_1_GuidePos[Index - 1], Task_1_GuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(2, GuideType.Task_1))
                {
                    tips = "　　开通任务资格，根据任务时间的不同获得一定的金钱";
                    GuidingBtnName = "TskBtn";
                    Index = 3;
                    Guiding = true;
                    CreateGuide(tips, Task_1_GuidePos[Index - 1], Task_1_GuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(3, GuideType.Task_1))
                {
                    tips = "　　点击开通该任务的自动获取，让金币源源不断";
                    GuidingBtnName = "OptnBtn_G_Active";
                    Index = 4;
                    Guiding = true;
                    CreateGuide(tips, Task_1_GuidePos[Index - 1], Task_1_GuideUIPos[Index - 1]);
                }
            }
        }
        #endregion

        #region 军需官
        else if (Config.Guide.Instance.CanGuide(2))
        {
            // Quartermaster stage start value. As in the other blocks, it is written just before
            // the parameterless check reads the shared instance.
            Config.Guide.Instance.StartLevel = 12;//初始化标志
            if (Config.Guide.Instance.CanGuide())
            {
                if (!Guiding && CanGuide(0, GuideType.Quarmaster))
                {
                    tips = "　　获得的金币升级糖豆军队的战斗属性";
                    GuidingBtnName = "Quartermaster";
                    Index = 1;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Quarmaster;
                    CreateGuide(tips, QuarmasterGuidePos[Index - 1], QuarmasterGuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(1, GuideType.Quarmaster))
                {
                    tips = "　　升级武器，提升军队的攻击力";
                    // Steps 2 and 3 both wait on "TriOptionBtn". Callers separate them by passing
                    // the step number as the order argument of CanCompleteGuide.
                    GuidingBtnName = "TriOptionBtn";
                    Index = 2;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Quarmaster;
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, false);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Quartermaster, 0);
                    CreateGuide(tips, QuarmasterGuidePos[Index - 1], QuarmasterGuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(2, GuideType.Quarmaster))
                {
                    tips = "　　升级盔甲，减少士兵的伤亡";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 3;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Quarmaster;
                    CreateGuide(tips, QuarmasterGuidePos[Index - 1], QuarmasterGuideUIPos[Index - 1]);
                }
            }
        }
        #endregion

        #region 士兵
        else if (Config.Guide.Instance.CanGuide(3))
        {
            // Soldier stage start value, written before the parameterless check for the same
            // reason as in the other stages.
            Config.Guide.Instance.StartLevel = 30;//初始化标志
            if (Config.Guide.Instance.CanGuide())
            {
                if (!Guiding && CanGuide(0, GuideType.Soldier))
                {
                    tips = "　　升级士兵相关，提升整体战斗力";
                    GuidingBtnName = "Soldier";
                    Index = 1;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Soldier;
                    CreateGuide(tips, SoliderGuidePos[Index - 1], SoliderGuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(1, GuideType.Soldier))
                {
                    tips = "　　升级士兵等级，增加攻击";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 2;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Soldier;
                    // The soldier panel's constraint and drag setting apply for step 2 and are set
                    // back with true when the stage finishes.
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Solider, 0);
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Solider, false);
                    CreateGuide(tips, SoliderGuidePos[Index - 1], SoliderGuideUIPos[Index - 1]);
                }
                else if (!Guiding && CanGuide(2, GuideType.Soldier))
                {
                    tips = "　　升级军团，增加人数";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 3;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Soldier;
                    CreateGuide(tips, SoliderGuidePos[Index - 1], SoliderGuideUIPos[Index - 1]);
                }
            }
        }
        #endregion

        #region 补给
        // The supply stage is a separate if, so it can be evaluated in the same frame as a stage
        // from the chain above. The Guiding flag still limits the screen to one step.
        if (Config.Guide.Instance.CanGuide(4))
        {
            Config.Guide.Instance.StartLevel = 1;//初始化标志
            // EndLevel follows the current city. For example, CityID 2 gives 6 and CityID 0 gives
            // 0.
            Config.Guide.Instance.EndLevel = GameGlobal.curPlayer.CityID * 3;//修正终止关卡
            if (Config.Guide.Instance.CanGuide())
            {
                // The four supply checks are plain ifs rather than else-if, but each one sets
                // Guiding, so only the first matching step fires in a frame.
                if (!Guiding && CanGuide(0, GuideType.Resource))
                {
                    // Example with weapon 80, armor 40 and food 90. Step 0 fires because armor is
                    // below 50. After it completes, step 1 is skipped because weapon is not below
                    // 50, and step 2 (Index 3) fires. Completing step 2 ends the whole stage.
                    if (GameGlobal.curPlayer.CurWeaponEdr < 50 || GameGlobal.curPlayer.CurArmorEdr < 50 || GameGlobal.curPlayer.CurFoodEdr < 50)
                    {
                        tips = "　　补给跌到50%以下，军队战斗力会降低，及时补充会保持军队长久的战斗力";
                        GuidingBtnName = "Quartermaster";
                        Index = 1;
                        Guiding = true;
                        GameGlobal.curPlayer.Guide_Type = GuideType.Resource;
                        CreateGuide(tips, ResourceGuidePos[Index - 1], ResourceGuideUIPos[Index - 1]);
                    }
                }
                //武器
                if (!Guiding && CanGuide(1, GuideType.Resource) && GameGlobal.curPlayer.CurWeaponEdr < 50)
                {
                    tips = "　　补给跌到50%以下，军队战斗力会降低，及时补充会保持军队长久的战斗力";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 2;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Resource;
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, false);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Quartermaster, 0);
                    CreateGuide(tips, ResourceGuidePos[Index - 1], ResourceGuideUIPos[Index - 1]);
                }
                //盔甲
                if (!Guiding && CanGuide(2, GuideType.Resource) && GameGlobal.curPlayer.CurArmorEdr < 50)
                {
                    tips = "　　补给跌到50%以下，军队战斗力会降低，及时补充会保持军队长久的战斗力";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 3;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Resource;
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, false);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Quartermaster, 0);
                    CreateGuide(tips, ResourceGuidePos[Index - 1], ResourceGuideUIPos[Index - 1]);
                }
                //军粮
                if (!Guiding && CanGuide(3, GuideType.Resource) && GameGlobal.curPlayer.CurFoodEdr < 50)
                {
                    tips = "　　补给跌到50%以下，军队战斗力会降低，及时补充会保持军队长久的战斗力";
                    GuidingBtnName = "TriOptionBtn";
                    Index = 4;
                    Guiding = true;
                    GameGlobal.curPlayer.Guide_Type = GuideType.Resource;
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, false);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Quartermaster, 0);
                    CreateGuide(tips, ResourceGuidePos[Index - 1], ResourceGuideUIPos[Index - 1]);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 生成引导
    /// </summary>
    /// <param name="tips"></param>
    /// <param name="pos_1"></param>
    /// <param name="pos_2"></param>
    public void CreateGuide(string tips, Vector3 pos_1, Vector3 pos_2)
    {
        // GuideUI, which holds the tip label, is moved to the UI position. The highlight position
        // pos_1 goes to Config.Guide instead.
        GuideUI.transform.localPosition = pos_2;
        GuideUI.SetActive(true);

        GuidePar.gameObject.SetActive(true);
        Tips.text = tips;
        Config.Guide.Instance.Pos = pos_1;
        Config.Guide.Instance.Particle = GuidePar;
        // Pos and Particle are assigned first so the shared Config.Guide instance holds this
        // step's position and particle when StartGuide runs.
        Config.Guide.Instance.StartGuide();

        // Only the opening step of a stage locks the menu. It also closes whichever of the three
        // named interfaces is found, and GameObject.Find only finds active objects.
        if (Index == 1)
        {
            GameCtrl.Instance.LockMenu();
            if (GameObject.Find("Supply_CostRMB"))
                CloseAndOpen.Instance.CloseInterFace("Supply_CostRMB");
            if (GameObject.Find("UI_Config"))
                CloseAndOpen.Instance.CloseInterFace("UI_Config");
            if (GameObject.Find("UI_QuitGame"))
                CloseAndOpen.Instance.CloseInterFace("UI_QuitGame");
        }
    }
    /// <summary>
    /// 完成引导
    /// </summary>
    public void CompleteGuide(GuideType GuideType)
    {
        // Non-final steps set their flag to 1, so CanGuide skips them later. The final step does
        // not set a flag; it calls Config.Guide.Instance.CompleteGuide with the stage number
        // instead.
        switch (GuideType)
        {
            case GuideType.Task_1:
                // Task_1 has four steps. Index 1 to 3 set flags 0 to 2, while Index 4 equals the
                // length and ends stage 0.
                if (Index < Task_1_GuideIndexes.Length)
                {
                    // Completing step 3 sets the task panel's drag back with true, undoing the
                    // change made when step 2 was shown.
                    if (Index == 3) GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Task, true);
                    Task_1_GuideIndexes[Index - 1] = 1;
                }
                else
                {
                    Config.Guide.Instance.CompleteGuide(0);
                }
                break;
            case GuideType.Task_2:
                // Task_2 has two steps, so Index 1 sets flag 0 and Index 2 ends stage 1.
                if (Index < Task_2_GuideIndexes.Length)
                {
                    Task_2_GuideIndexes[Index - 1] = 1;
                }
                else
                {
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Task, true);
                    Config.Guide.Instance.CompleteGuide(1);
                }
                break;
            case GuideType.Quarmaster:
                if (Index < QuarmasterGuideIndexes.Length)
                {
                    QuarmasterGuideIndexes[Index - 1] = 1;
                }
                else
                {
                    // Before stage 2 ends, the quartermaster panel's drag is set back with true
                    // after the change made at its step 2.
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, true);
                    Config.Guide.Instance.CompleteGuide(2);
                }
                break;
            case GuideType.Soldier:
                if (Index < SoldierGuideIndexes.Length)
                {
                    SoldierGuideIndexes[Index - 1] = 1;
                }
                else
                {
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Solider, true);
                    Config.Guide.Instance.CompleteGuide(3);
                }
                break;
            case GuideType.Resource:
                // Supply works differently: only Index 1 is flagged. Completing any of steps 2, 3
                // or 4 ends stage 4, so at most one supply step follows the opening one.
                if (Index == 1)
                {
                    ResourceGuideIndexes[Index - 1] = 1;
                }
                else
                {
                    GameCtrl.Instance.RestrictDragPanel(GameCtrl.Instance.Supply_Quartermaster, true);
                    Config.Guide.Instance.CompleteGuide(4);
                }
                break;
            default:
                break;
        }
        // Clearing Guide_Type and Guiding lets Update offer the next pending step on the following
        // frame.
        GameGlobal.curPlayer.Guide_Type = GuideType.Null;
        Guiding = false;
        // Hides the highlight and tip that CreateGuide showed.
        CompleteGuide();
    }
    /// <summary>
    /// 完成引导
    /// </summary>
    public void CompleteGuide()
    {
        // Clearing the name stops any button name from matching in CanCompleteGuide until the next
        // step is shown.
        GuidingBtnName = string.Empty;
        GuidePar.Stop();
        GuidePar.gameObject.SetActive(false);

        GuideUI.SetActive(false);

        // Each named interface is closed only if GameObject.Find locates it, meaning it is active.
        if (GameObject.Find("Supply_SkillReBorn"))
            CloseAndOpen.Instance.CloseInterFace("Supply_SkillReBorn");
        if (GameObject.Find("Supply_Role"))
            CloseAndOpen.Instance.CloseInterFace("Supply_Role");
        if (GameObject.Find("Supply_Role_Mask"))
            CloseAndOpen.Instance.CloseInterFace("Supply_Role_Mask");
    }
    /// <summary>
    /// 完成指令
    /// </summary>
    /// <param name="BtnName"></param>
    /// <returns></returns>
    public bool CanCompleteGuide(string BtnName, int order = 1)
    {
        // Reads the singleton rather than this, so the check follows the instance found on "UI
        // Root".
        bool isTrue = Instance.Guiding && BtnName.Equals(Instance.GuidingBtnName);
        // An order of 1 accepts any step. Any other order must equal Index. For example, order 3
        // completes the quartermaster "TriOptionBtn" click only while Index is 3, not while Index
        // is 2.
        bool condition = order == 1 ? true : order == Index;
        // Completion dispatches on the player's current Guide_Type, which the showing step set.
        if (isTrue && condition) CompleteGuide(GameGlobal.curPlayer.Guide_Type);
        // The result tells the caller whether the click completed a guide step.
        return isTrue && condition;
    }
    /// <summary>
    /// 判断是否可以引导
    /// </summary>
    /// <param name="order"></param>
    /// <returns></returns>
    public bool CanGuide(int order, GuideType guideType)
    {
        // Returns true when the step flag is still 0. Unknown guide types return false. The order
        // argument is 0-based and must be below the stage's step count, or the array access throws
        // IndexOutOfRangeException.
        bool bl = false;
        switch (guideType)
        {
            case GuideType.Task_1:
                bl = Task_1_GuideIndexes[order] == 0;
                break;
            case GuideType.Task_2:
                bl = Task_2_GuideIndexes[order] == 0;
                break;
            case GuideType.Quarmaster:
                bl = QuarmasterGuideIndexes[order] == 0;
                break;
            case GuideType.Soldier:
                bl = SoldierGuideIndexes[order] == 0;
                break;
            case GuideType.Resource:
                bl = ResourceGuideIndexes[order] == 0;
                break;
            default:
                break;
        }
        return bl;
    }
}
