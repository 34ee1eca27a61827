/*
 * Bootstraps the game UI from the "UI Root" object and drives its automatic-task purchase loop.
 * Awake loads configuration and sends a launch analytics packet. Start resets the displays, then
 * Init builds the task, quartermaster, soldier and particle lists from numbered prefabs, and
 * UpdateAutoTask selects the next task. Each frame Update handles Escape, runs the guide timer and
 * shows a buy button only while the matching currency covers the selected Task's cost. TriggerAuto
 * spends that money and sets IsTriggeredAuto, which calls OpenAutoTask to advance CurAutoTask.
 * Send and RecvFunc exchange compressed JSON packets with the server.
 */
using Common;
using Common.Base.Global;
using static Config;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCtrl : MonoBehaviour
{
	

	#region Public
	public UISprite CityHP;  				//城门HP

	public UILabel ReBornCount;
	public UILabel CityName;				//城池

	public UILabel CityCount;				//城池数量

	public UILabel Skill_Plus;				//技能加成

	public UITexture Skill_Plus_Icn;		//技能对应兵种图

	public UILabel AttackCity_ArmyDamagePlus;					//兵部预期加成

	public UISprite HeroHeadIcn;

	public GameObject QuicklyTask;								//快捷完成任务

	public GameObject Particle;				//粒子群

	public GameObject TriggerAutoBtn_D, TriggerAutoBtn_G;

	public GameObject TriggerTechBtn;

	public UILabel AutoTaskName;

	public UITexture AutoTaskImg;

	public UILabel CostMoney_1, CostMoney_2;

	public GameObject ParticleMask;

	/// <summary>
	/// Number of particle-mask prefabs OpenParticleMask loads, with name suffixes
	/// 1..ParticleMaskNum.
	/// </summary>
	public int ParticleMaskNum;

	public GameObject Supply_Task;

	public GameObject Supply_Quartermaster;

	public GameObject Supply_Solider;

	public GameObject Detail_Task;

	/// <summary>
	/// Number of task prefabs Init_Task loads (suffixes 1..TaskNum); it also caps how many tasks
	/// are added to the player's task list.
	/// </summary>
	public int TaskNum;

	public GameObject Detail_Quartermaster;

	public int QuartermasterNum;								//军备数

	public GameObject Detail_AttackCity;							//攻城布局

	public GameObject Detail_Solider;

	public int SoldierNum;                                     //兵种数

	public GameObject Detail_Skill;

	public GameObject Detail_Technology;							//研究所

	public List<GameObject> Menus = new List<GameObject>();         //加载菜单

	public List<int> AudioClipIndexes = new List<int>();
	/// <summary>
	/// Every texture here receives the same image in UpdateSceneTex.
	/// </summary>
	public List<UITexture> Scene_Texs = new List<UITexture>();
	/// <summary>
	/// Task rows keyed by task ID, filled by Init_Task or by UpdateAutoTask's scene search; its
	/// count becomes MaxTaskID.
	/// </summary>
	public Dictionary<int, SubUI_Task> SubUIs = new Dictionary<int, SubUI_Task>();

	public  UILabel Label_1;                                        //调试
	#endregion

	#region Private
	/// <summary>
	/// Cached by the Instance getter after the first successful lookup.
	/// </summary>
	private static GameCtrl instance;

	/// <summary>
	/// Set by StartCountTime; its UIToggle value gates the guide timer in Update.
	/// </summary>
	private GameObject ScountBtn;

	private UIToggle toggle;
	/// <summary>
	/// Running sum behind IsTriggeredAuto; it is zeroed as soon as it turns positive.
	/// </summary>
	private int mIsTriAuto;
	private float m_CTime;
	private bool m_CountTime;

	private List<AudioSource> AudioSources = new List<AudioSource>();

	private List<AudioContext> AudioContexts = new List<AudioContext>();
	/// <summary>
	/// The task the automation buttons act on: the next one after CurAutoTask, or the last once all
	/// are automatic.
	/// </summary>
	private Config.Task Task = new Config.Task();

	#endregion

	#region Unity Callback
	private GameCtrl()
	{
		
	}

	/// <summary>
	/// Loads config, registers packets and parses the config tables before reading saved prefs,
	/// then records launch events and sends them.
	/// </summary>
	void Awake()
	{
		Global.LoadConfig();

		GlobalDefine.RegPacket();

		ConfigParser.LoadAll();
		GameGlobal.GetPlayPrefs();
		GameGlobal.ResetSoldierPrefabs();
		// -1 is SleepTimeout.NeverSleep, so the screen never dims while playing.
		Screen.sleepTimeout = -1;
		GameGlobal.GameName = "GuYou";
		// Counts a launch under a date key built without zero padding, so month 3 appears as "3",
		// not "03".
		GameDataSave.Instance.AddEvent (GameGlobal.GameName, DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day, 1);
		GameDataSave.Instance.AddEvent (GameGlobal.GameName, "EnterCount", 1);
		Global.Send (GameDataSave.Instance.PK_Analytics);
	}

	void Start()
	{
		Application.targetFrameRate = 40;
		// Both buttons share TriggerAuto, which tells them apart by the clicked object's name.
		UIEventListener.Get (TriggerAutoBtn_D).onClick = TriggerAuto;
		UIEventListener.Get (TriggerAutoBtn_G).onClick =TriggerAuto;
        UIEventListener.Get(TriggerTechBtn).onClick = ExtraTechToggle; 
		GameGlobal.BeforeHandContrl();
		GameGlobal.ChangeMoney_1 ("0", false);
		GameGlobal.ChangeMoney_2 ("0");
		GameGlobal.ChangeMoney_3 ("0");
		GameGlobal.ChangeCurSoldierNum (0);
		GameGlobal.ResetCityHp ();
		GameGlobal.ShowCityName();        
		// Init must run before UpdateAutoTask so SubUIs is already filled from prefabs; otherwise
		// UpdateAutoTask falls back to searching the scene.
		Init();   
        UpdateAutoTask();
		// PlayAudio returns early while AudioContexts is empty, so any sound requested before this
		// call is silent.
		SetAudioContext();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// A second Escape while the quit dialog is open saves and quits; the first press only
			// opens the dialog.
			if(GameObject.Find("UI_QuitGame")!=null)
			{
				QuitGame();
			}
			else
			{
				GameGlobal.OpenInterFace("UI_QuitGame",GameObject.Find("UI Root").transform);
			}
		}

		if (CountTime&&toggle)
		{
			// && binds tighter than ||, so the timer stops either when the toggle is on and guide
			// Task_2 may run, or when any other guide step is active; setting CountTime false also
			// zeroes CTime.
			if ((toggle.value && GuideCtrl.Instance.CanGuide (0, GuideType.Task_2)) || GameGlobal.curPlayer.Guide_Type != GuideType.Null && GameGlobal.curPlayer.Guide_Type != GuideType.Task_2)
			{
				CountTime = false;
			}
			else if (CTime <= 10f)
			{
				CTime += Time.deltaTime;
			}
		}

		// A Task below level 1 cannot be automated, so the buy buttons keep whatever state they
		// had.
		if (Task.Level < 1)
		{
			return;
		}

		// Money_1 is compared with the G cost and Money_2 with the D cost; a button is deactivated
		// only if it is currently active.
		if(GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(),Task.AutoGradeUpCost_G,true))
		{
			TriggerAutoBtn_G.SetActive(true);
		}
		else if(TriggerAutoBtn_G.activeInHierarchy)
		{
			TriggerAutoBtn_G.SetActive(false);
		}

		if (GameGlobal.NumCompareTo (GameGlobal.curPlayer.CurMoney_2.GetMoney (), Task.AutoGradeUpCost_D, true))
		{
			TriggerAutoBtn_D.SetActive (true);
		}
		else if(TriggerAutoBtn_D.activeInHierarchy)
		{
			TriggerAutoBtn_D.SetActive(false);
		}

		// UpdateAutoTask dims the task icon to 0.7 while Task is below level 1; once that task
		// levels up, this restores full alpha, unless every task is already automatic.
		if(GameGlobal.curPlayer.CurAutoTask == GameGlobal.curPlayer.MaxTaskID||QuicklyTask.GetComponent<UITexture>().alpha >= 1f)
		{
			return;
		}

		QuicklyTask.GetComponent<UITexture>().alpha = 1f;
	}

	/// <summary>
	/// Joins the strings with "----" and shows them on Label_1, e.g. ("a","b") gives "a----b";
	/// because the separator depends on the text so far, ("", "b") gives just "b".
	/// </summary>
	public void Debugging(params string[] strs)
	{
		List<string> temps = new List<string>();
		temps.AddRange(strs);
		string temp = string.Empty;
		for(int i = 0; i < temps.Count; i++)
		{
			temp += (temp.Length == 0 ? string.Empty : "----") + temps[i];
		}
		GameCtrl.Instance.Label_1.text = temp;
	}

	#endregion

	#region Extern Call

	/// <summary>
	/// Order matters: lists are rebuilt first, then WriteInFile saves prefs so newly added player
	/// entries persist.
	/// </summary>
	void Init()
	{       
		OpenParticleMask();
		Init_Task();
		Init_Quartermaster();
		Init_Solider();
		WriteInFile();
	}
	public void Init_Task()
	{
		Common.Helper.DestroyChildren(Detail_Task);
		for(int i = 0; i < TaskNum; i++)
		{
            GameObject go = Instantiate(Resources.Load(GameGlobal.PrefabPath_Task + GameGlobal.PrefabName_Task + (i + 1).ToString())) as GameObject;
			// Strips the 7-character "(Clone)" suffix Unity appends to instantiated objects.
			go.name = go.name.Substring(0,go.name.Length - 7);
			go.transform.parent = Detail_Task.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			SubUI_Task subUI = go.GetComponent<SubUI_Task>();
			Task task = subUI.Task;
			// A task is added only while the player's list is shorter than TaskNum and lacks an
			// equal entry, so saved lists are not duplicated.
			if(GameGlobal.curPlayer.Tasks.Count < TaskNum && !GameGlobal.curPlayer.Tasks.Contains(task))
			{
				GameGlobal.curPlayer.Tasks.Add(task);
			}
			// Existing level records are kept; only unseen IDs get the prefab's starting level.
			if(!GameGlobal.curPlayer.Task_Levels.ContainsKey(task.ID))
			{
				GameGlobal.curPlayer.Task_Levels.Add(task.ID,task.Level);
			}
			// The indexer overwrites, so duplicate IDs keep the last row and MaxTaskID counts
			// distinct IDs only.
			SubUIs[task.ID] = subUI;

			go = null;
		}
		GameGlobal.curPlayer.MaxTaskID = SubUIs.Count;
		// Enabling the UIGrid lets it lay out the newly parented rows.
		Detail_Task.GetComponent<UIGrid>().enabled = true;
	}

	public void Init_Quartermaster()
	{
		Common.Helper.DestroyChildren(Detail_Quartermaster);
		for(int i = 0; i < QuartermasterNum; i++)
		{
            GameObject go = Instantiate(Resources.Load(GameGlobal.PrefabPath_Quartermaster + GameGlobal.PrefabName_Quartermaster + (i + 1).ToString())) as GameObject;
			go.name = go.name.Substring(0,go.name.Length - 7);
			Common.Helper.Bind (Detail_Quartermaster.transform, go);
			Quartermaster quartermaster = go.GetComponent<SubUI_Quartermaster>().Quartermaster;
			if(GameGlobal.curPlayer.Quartermasters.Count < QuartermasterNum && !GameGlobal.curPlayer.Quartermasters.Contains(quartermaster))
			{
				GameGlobal.curPlayer.Quartermasters.Add(quartermaster);
			}
			go = null;   
		}
		Detail_Quartermaster.GetComponent<UIGrid>().enabled = true;
	}

	/// <summary>
	/// Maps loop index to prefab suffix: i = 0..2 load "00".."02"; 3 and 4 are skipped and added
	/// later by InsertSubSoldierUI; from 5 on the suffix is i + 6 without padding, e.g. i = 5 loads
	/// "11".
	/// </summary>
	public void Init_Solider()
	{
        
        
        Common.Helper.DestroyChildren(Detail_Solider);
		for(int i = 0; i < SoldierNum; i++)
		{
			GameObject go = null;
			if (i < 5)
			{
				
                if (i > 2)
				{
					
                    continue;
				}
                go = Instantiate(Resources.Load(GameGlobal.PrefabPath_Soldier + GameGlobal.PrefabName_Soldier + i.ToString("00"))) as GameObject;
				
			}
			else
			{
                go = Instantiate(Resources.Load(GameGlobal.PrefabPath_Soldier + GameGlobal.PrefabName_Soldier + (i + 6).ToString())) as GameObject;
			}
			go.name = go.name.Substring(0,go.name.Length - 7);
			Common.Helper.Bind (Detail_Solider.transform, go);
			Soldier soldier = go.GetComponent<SubUI_Soldier> ().Soldier;
			if (GameGlobal.curPlayer.Soldiers.Count < SoldierNum && !GameGlobal.curPlayer.Soldiers.Contains(soldier))
			{
				GameGlobal.curPlayer.Soldiers.Add (soldier);
			}
			
			go = null;
		}
		Detail_Solider.GetComponent<UIGrid>().enabled = true;
	}

	public void QuitGame()
	{	
		GameGlobal.SetPrefs();	
		Application.Quit();			
	}

	public void BackToGame()
	{		
		CloseAndOpen.Instance.CloseInterFace("UI_QuitGame");        
	}

	/// <summary>
	/// Runs only while the role is moving in PrefMove state; a failed Resources.Load leaves each
	/// texture null.
	/// </summary>
	public void UpdateSceneTex(string name)
	{
        if (GameGlobal.curPlayer.Role_State != RoleState.Move ||
			GameGlobal.curPlayer.Move_State != MoveState.PrefMove) return;

		for(int i = 0; i < Scene_Texs.Count; i++)
		{
            Texture2D tex = Resources.Load("GUI/" + name) as Texture2D;
			Scene_Texs[i].mainTexture = tex;
			tex = null;
		}
		GC.Collect();
	}

	public void OpenParticleMask()
	{
		Common.Helper.DestroyChildren(ParticleMask);
		// Masks are spaced one cell apart along x, e.g. cellWidth 200 gives x = 0, 200, 400, each
		// scaled ×1000.
		float delt = ParticleMask.GetComponent<UIGrid>().cellWidth;
        for (int i = 0; i < ParticleMaskNum; i++)
        {
            GameObject go = Instantiate(Resources.Load(GameGlobal.PrefabPath_ParticleMask + GameGlobal.PrefabName_ParticleMask + (i + 1).ToString())) as GameObject;
            go.name = go.name.Substring(0, go.name.Length - 7);
            go.transform.parent = ParticleMask.transform;
            go.transform.localPosition = new Vector3(1,0,0) * delt * i;
            go.transform.localScale = Vector3.one * 1000;
			go = null;
        }
	}

	public void SetAudioContext()
	{
		// The camera's AudioSources are gathered only once; each call still appends five new
		// contexts, indexed 0–4 by the first five.
		if(AudioSources.Count == 0)
		{
			GameObject go = GameObject.Find("Camera");
			if(go != null)
			{
				AudioSources.AddRange(go.GetComponents<AudioSource>());
			}
		}

		for(int i = 0; i < 5; i++)
		{
			AudioContext audioContext = new AudioContext(AudioSources,i);
			AudioContexts.Add(audioContext);
			audioContext = null;
		}
		GC.Collect();
	}

	public void PlayAudio(int typeID)
	{
        if(GameGlobal.curPlayer.AudioEffect_Type == AudioEffectType.Close)
		{
			return;
		}

		if(AudioContexts.Count == 0)
		{
			return;
		}

		// typeID must be below AudioContexts.Count, or the list indexer throws.
		AudioContexts[typeID].PlayAudio();

	}

	/// <summary>
	/// GetComponent returns the first TweenPos, so if one already existed it receives these values
	/// instead of the new one.
	/// </summary>
	public void AddTweenPos(GameObject go,float time,Vector3 start,Vector3 target )
	{
		go.AddComponent<TweenPos>();
		go.GetComponent<TweenPos>().StartPos = start;
		go.GetComponent<TweenPos>().TargetPos = target;
		go.GetComponent<TweenPos>().DeltaTime = time;
	}

	public void InitCoinPar()
	{
        GameObject go = Instantiate(Resources.Load(GameGlobal.PrefabPath + "Coin")) as GameObject;
		Common.Helper.Bind (Particle.transform, go);
		go = null;
	}

	public void InitDiamondPar()
	{
        GameObject go = Instantiate(Resources.Load(GameGlobal.PrefabPath + "Diamond")) as GameObject;
		Common.Helper.Bind (Particle.transform, go);
		go = null;
	}

	/// <summary>
	/// Only the menu whose name matches the guide's current button keeps an active collider; every
	/// menu needs a BoxCollider.
	/// </summary>
	public void LockMenu()
	{
		for(int i = 0; i < Menus.Count; i++)
		{
			if(Menus[i].name == GuideCtrl.Instance.GuidingBtnName)
			{
				Menus[i].GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				Menus[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	public void UnLockMenu()
	{
		for(int i = 0; i < Menus.Count; i++)
		{
			Menus[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// If no menu has BtnName, the previous button and toggle stay in use; CTime is not reset here.
	/// </summary>
	public void StartCountTime(string BtnName)
	{
		for(int i =0; i < Menus.Count; i++)
		{
			if(Menus[i].name == BtnName)
			{
				ScountBtn = Menus[i];
				toggle = ScountBtn.GetComponent<UIToggle>();
				break;
			}
		}

		if(!CountTime)
		{
			CountTime = true;
		}
	}

	/// <summary>
	/// The scroll view is enabled when isLock is true and disabled by default.
	/// </summary>
	public void RestrictDragPanel(GameObject dragPanel,bool isLock = false)
	{
		dragPanel.GetComponent<UIScrollView>().enabled = isLock;
	}

	/// <summary>
	/// Moves the panel to scroll offset pos while keeping position plus clip offset constant on the
	/// scroll axis, e.g. horizontal x 50, clipOffset.x -50, pos 30: sum 0, so x becomes 30 and
	/// clipOffset.x -30.
	/// </summary>
	public void ConstrainPanel(GameObject dragPanel,float pos = 0)
	{
		UIPanel panel = dragPanel.GetComponent<UIPanel>();
		UIScrollView.Movement m = dragPanel.GetComponent<UIScrollView>().movement;
		float tempClp = (m == UIScrollView.Movement.Horizontal) ? panel.clipOffset.x + dragPanel.transform.localPosition.x : panel.clipOffset.y + dragPanel.transform.localPosition.y;
		dragPanel.transform.localPosition = (m == UIScrollView.Movement.Horizontal) ? new Vector3(tempClp + pos, dragPanel.transform.localPosition.y, 0f) : new Vector3(dragPanel.transform.localPosition.x, tempClp + pos, 0f);
		panel.clipOffset = (m == UIScrollView.Movement.Horizontal) ? new Vector2(-pos, panel.clipOffset.y) : new Vector2(panel.clipOffset.x, -pos);
	}

	/// <summary>
	/// Ignored during a guide; otherwise hides the task panel by alpha and opens the role supply
	/// views.
	/// </summary>
	public void HidePanel()
	{
		if(GameGlobal.curPlayer.Guide_Type != GuideType.Null)
		{
			return;
		}
		this.PlayAudio(1);
		Supply_Task.GetComponent<UIPanel>().alpha = 0;
		CloseAndOpen.Instance.OpenInterFace("Supply_Role","UI Root");
		CloseAndOpen.Instance.OpenInterFace("Supply_Role_Mask","UI Root");
        CloseAndOpen.Instance.CloseInterFace("UI_Config");
        CloseAndOpen.Instance.CloseInterFace("UI_QuitGame");
    }

    public void InsertSubSoldierUI()
    {
        // Runs only while the soldier list is incomplete and the first legion level is at least
        // 30; CurlLegion_Levels must be non-empty.
        if (Instance.Detail_Solider.transform.childCount != Instance.SoldierNum && GameGlobal.curPlayer.CurlLegion_Levels[0] >= 30)
        {
            GameObject go;
            for (int i = 3; i < 5; i++)
            {
                go = Instantiate(Resources.Load(GameGlobal.PrefabPath_Soldier + GameGlobal.PrefabName_Soldier + i.ToString("00"))) as GameObject;
                go.name = go.name.Substring(0, go.name.Length - 7);
                Common.Helper.Bind(Detail_Solider.transform, go);
                Soldier soldier = go.GetComponent<SubUI_Soldier>().Soldier;
                if (GameGlobal.curPlayer.Soldiers.Count < SoldierNum && !GameGlobal.curPlayer.Soldiers.Contains(soldier))
                {
                    GameGlobal.curPlayer.Soldiers.Add(soldier);
                }
            }
            // The grid is disabled so it does not re-lay out the rows placed by hand below.
            Detail_Solider.GetComponent<UIGrid>().enabled = false;
            int n = 0;
            float deltY = Detail_Solider.GetComponent<UIGrid>().cellHeight;
            // Finds every SubUI_Soldier in the scene, not only those under Detail_Solider.
            SubUI_Soldier[] subUIs = FindObjectsOfType<SubUI_Soldier>();
            for (int i = 0; i < subUIs.Length; i++)
            {
                n = subUIs[i].Soldier.ID;
                // Row from soldier ID: -1 maps to 0, IDs under 6 keep their value, others drop by
                // 6, e.g. ID 11 goes to row 5 at y = -5·cellHeight.
                n = n == -1 ? 0 : (n < 6 ? n : n - 6);
                subUIs[i].gameObject.transform.localPosition = new Vector3(0, -deltY * n, 0);
            }
            Detail_Solider.GetComponent<UIGrid>().ConstrainWithinPanel();
        }
    }

    /// <summary>
    /// Ignored during a guide; otherwise selects the "Technology" toggle and runs its PanelAlpha
    /// click.
    /// </summary>
    public void ExtraTechToggle(GameObject button)
    {
        if(GameGlobal.curPlayer.Guide_Type!=GuideType.Null){return;}
        GameObject.Find("Technology").GetComponent<UIToggle>().value=true;
        GameObject.Find("Technology").GetComponent<PanelAlpha>().OnClick();
    }

	public void ChangeHeadIcn()
	{
		HeroHeadIcn.spriteName = GameGlobal.curPlayer.curHeroName;
	}

	public void UpdateAutoTask()
	{      
		// Rebuilds SubUIs from the scene when Init_Task has not filled it; MaxTaskID is set only
		// if still zero.
		if (SubUIs.Count == 0)
		{	
			SubUI_Task[] subUIs = FindObjectsOfType<SubUI_Task> ();
			for (int i = 0; i < subUIs.Length; i++)
			{
				SubUIs [subUIs [i].Task.ID] = subUIs [i];
			}
			if(GameGlobal.curPlayer.MaxTaskID == 0)
            {
                GameGlobal.curPlayer.MaxTaskID = SubUIs.Count;
            }
            
		}
		
		// E.g. CurAutoTask 2 of MaxTaskID 5 selects task 3; CurAutoTask 5 selects task 5.
		if(GameGlobal.curPlayer.CurAutoTask < GameGlobal.curPlayer.MaxTaskID)
		{   
			if(SubUIs.ContainsKey(GameGlobal.curPlayer.CurAutoTask + 1))
			{
				Task = SubUIs [GameGlobal.curPlayer.CurAutoTask + 1].Task;
			}
			for (int i = 0; i < GameGlobal.curPlayer.Tasks.Count; i++)
			{
				if (GameGlobal.curPlayer.Tasks [i].ID == (GameGlobal.curPlayer.CurAutoTask + 1))
				{
					Task.Copy (Task, GameGlobal.curPlayer.Tasks [i]);
					break;
				}
			}			
		} 
		else
		{
			if(SubUIs.ContainsKey(GameGlobal.curPlayer.MaxTaskID))
			{
				Task = SubUIs [GameGlobal.curPlayer.MaxTaskID].Task;
			}
			for (int i = 0; i < GameGlobal.curPlayer.Tasks.Count; i++)
			{
				if (GameGlobal.curPlayer.Tasks [i].ID == GameGlobal.curPlayer.CurAutoTask)
				{
					Task.Copy (Task, GameGlobal.curPlayer.Tasks [i]);
					break;
				}
			}
		}

		QuicklyTask.GetComponent<UITexture>().alpha = GameGlobal.curPlayer.CurAutoTask == GameGlobal.curPlayer.MaxTaskID ? 0.7f : (Task.Level < 1 ? 0.7f : 1f);
		// An empty name falls back to the SubUIs row, which must exist for Task.ID.
		AutoTaskName.text = Task.Name.Equals(string.Empty) ? SubUIs[Task.ID].Task.Name : Task.Name;
		// Spaces are removed from the name to form the resource path, e.g. "A B" loads "AB".
		AutoTaskImg.mainTexture = Resources.Load(GameGlobal.GUIPath+AutoTaskName.text.Replace(" ",string.Empty)) as Texture;				//自动任务图片的加载
		// The first cost label shows the D cost, the second the G cost.
		CostMoney_1.text = Task.AutoGradeUpCost_D;
		CostMoney_2.text = Task.AutoGradeUpCost_G;
	}

	/// <summary>
	/// Advances one step only if the next task is at least level 1, runs the optional Auto_Task
	/// callback, then refreshes the display.
	/// </summary>
	public void OpenAutoTask()
	{
		if(GameGlobal.curPlayer.CurAutoTask >= GameGlobal.curPlayer.MaxTaskID) return;		
		Task = SubUIs [GameGlobal.curPlayer.CurAutoTask + 1].Task;
		if(Task.Level < 1) return;
		GameGlobal.curPlayer.CurAutoTask++;
		if(GameGlobal.Auto_Task != null)
		{
			GameGlobal.Auto_Task();
		}
		UpdateAutoTask();
	}

	public void TriggerAuto(GameObject btn)
	{
		Instance.PlayAudio(1);		
		// The guide is told the G button name at step 4, whichever button was clicked.
		GuideCtrl.Instance.CanCompleteGuide(TriggerAutoBtn_G.name,4);
		// ID 0 means no task has been selected yet.
		if(Task.ID == 0){return;}
		if(!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(),Task.AutoGradeUpCost_G,true)
			&&!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(),Task.AutoGradeUpCost_D,true))
		{
			return;
		}
				
		// Nothing is bought if all tasks are already automatic or the next task has not been
		// levelled yet; when the current automatic task is the one before the last, only the
		// last task's level is checked.
		if(GameGlobal.curPlayer.CurAutoTask != GameGlobal.curPlayer.MaxTaskID - 1)
		{
			if(GameGlobal.curPlayer.CurAutoTask == GameGlobal.curPlayer.MaxTaskID)
			{
				return;
			}
			else if(SubUIs[GameGlobal.curPlayer.CurAutoTask + 1].Task.Level < 1)
			{
				return;
			}
		}
		else if(SubUIs[GameGlobal.curPlayer.CurAutoTask + 1].Task.Level < 1)
		{
			return;
		}
		
		// The D button pays with money_2 and the G button with money_1; setting IsTriggeredAuto to
		// 1 runs OpenAutoTask through its setter.
		if(btn.name.Equals("OptnBtn_D_Active") && IsTriggeredAuto != 1)
		{
			if(GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(),Task.AutoGradeUpCost_D,true))
			{
				GameGlobal.ChangeMoney_2("-" + Task.AutoGradeUpCost_D);
				IsTriggeredAuto = 1;
			}				
		}
		else if(btn.name.Equals("OptnBtn_G_Active") && IsTriggeredAuto != 1)
		{		
			if(GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(),Task.AutoGradeUpCost_G,true))
			{
				GameGlobal.ChangeMoney_1("-" + Task.AutoGradeUpCost_G,false);
				
				IsTriggeredAuto = 1;			
			}
		}
	}
	#endregion

	#region Property

	/// <summary>
	/// The setter adds value to the sum; a positive sum is zeroed and fires OpenAutoTask, so
	/// setting 1 fires once and the getter then reads 0, while -2 followed by 3 fires on the second
	/// set.
	/// </summary>
	public int IsTriggeredAuto
	{
		get
		{
			return mIsTriAuto;
		}
		set
		{
			mIsTriAuto += value;
			if(mIsTriAuto > 0)
			{
				mIsTriAuto = 0;
				OpenAutoTask();
			}
		}
	}

	/// <summary>
	/// Seconds accumulated by Update's guide timer.
	/// </summary>
	public float CTime
	{
		get
		{
			return m_CTime;
		}
		set
		{
			m_CTime = value;
		}
	}

	public bool CountTime
	{
		get
		{
			return m_CountTime;
		}
		set
		{
			if(!value)
			{
				CTime = 0;
			}
			m_CountTime = value;
		}
	}

	/// <summary>
	/// Looks up GameCtrl on "UI Root"; returns null while that object or component is absent,
	/// retrying on each access.
	/// </summary>
	public static GameCtrl Instance
	{
		get
		{
			if ( instance == null )
			{
				GameObject go = GameObject.Find("UI Root");				
				if( go != null )
				{
				instance = go.GetComponent<GameCtrl>();
				}
			}
			return instance;
		}
	}

	#endregion

	public void WriteInFile()
	{
		GameGlobal.SetPrefs();
	}

	/// <summary>
	/// A saved server index replaces the configured IP before each request; the body is posted
	/// compressed to port 10000 and the reply is handled asynchronously by RecvFunc.
	/// </summary>
	public void Send(string sendString)
	{     
		if (PlayerPrefs.HasKey("serverIndex"))
		{
			int index = PlayerPrefs.GetInt("serverIndex");
			ServerListDef ServerList = ServerListParser.ServerListDefInfos[index];
			Global.Config.ServerIp = ServerList.LinkIP;
		}
		string serverAddress = "http://" + Global.Config.ServerIp + ":10000/";
		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(serverAddress), BestHTTP.HTTPMethods.Post, RecvFunc);
		request.RawData = CompressHelper.CompressString(sendString);
		request.Send();
	}

	/// <summary>
	/// A null response is ignored. A non-empty body is a JSON byte array (Json.NET reads base64)
	/// that decompresses to a list of packets dispatched in order. An empty body only logs the
	/// request's own packet type.
	/// </summary>
	private void RecvFunc(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
		if (response != null)
		{
			string respText = response.DataAsText;
			string debug = respText.Length + "----";
			if (!string.IsNullOrEmpty(respText))
			{
				byte[] data = JsonConvert.DeserializeObject<byte[]>(respText);
				respText = CompressHelper.DecompressString(data);
				List<PK_JsonPack> packInfos = JsonConvert.DeserializeObject<List<PK_JsonPack>>(respText);
				foreach (var packInfo in packInfos)
				{
					debug += ((PacketType)packInfo.type) + ",";
					Game_RecvState.OnRecvPacket(packInfo);
				}
				debug = debug.TrimEnd(new char[] { ',' });
				Debug.Log(debug);
			}
            else
			{
				respText = CompressHelper.DecompressString(request.RawData);
				var packInfo = JsonConvert.DeserializeObject<PK_JsonPack>(respText);
				debug += ((PacketType)packInfo.type);
                Debug.Log(debug);
            }                      
		}
	}

	/// <summary>
	/// While IsGUI is set, draws GameGlobal.Error in a fixed rectangle every GUI pass.
	/// </summary>
	void OnGUI()
	{
		if (!GameGlobal.IsGUI) { return; }
		GUI.Label(new Rect(100, 100, 500, 20), GameGlobal.Error);
	}
}
