/* 
 * 
 * 脚本：Task子界面
 * 功能：
	1、动态生成子界面
	2、刷新界面信息
	3、升级任务及相关操作
 * 
 */
using UnityEngine;
using System.Collections.Generic;
using static Config;

/// <summary>
/// Drives one task row. Update unlocks the row once the previous task has a level, and runs the
/// countdown while the task is automatic or manually started. Each completed countdown ends with
/// Task.AddMoney(1). The upgrade button appears only when money covers the discounted cost.
/// </summary>
public class SubUI_Task : MonoBehaviour {

		public OptionType CurType;	// 子界面类型

		public Task Task = new Task();// 任务实体类
		public UILabel Name;		// 文本：名称

		public UILabel State_R;		// 文本:状态
		public UILabel Tips;		// 文本:提示
		public UILabel Level;		// 文本:等级
		public UILabel Gold;		// 文本:金币
		public UILabel Time_;		// 文本:时间
		public UILabel Cost;		// 文本:费用
		public UILabel Level_Plus;	// 文本：等级加成
		/// <summary>
		/// Start finds these by name, so the named child objects must exist under this transform.
		/// </summary>
		private GameObject State_L_1;	// 可进行操作状态提示
		private GameObject State_L_2;	// 进行中UI
		private GameObject State_L_3;	// 完成UI

		private GameObject Icn;		// 图片：锁
		public UISprite Progress;	// 图片：进度条
		private UISprite TaskImg;	// 图片：任务图标
		private UITexture Img;	// 图片：任务图片

		public GameObject TriggerOptnBtn;	// 按钮：升级按钮
		public GameObject TriggerTskBtn;	// 按钮：任务完成按钮
		
		private GameObject TaskBg_Active;	// 背景框：可升级
		private GameObject TaskBg_Getting;	// 背景框：进行中

		private bool mIsTriTk;		// 已触发任务
		private bool mIsTriOptn;	// 已触发升级

		private bool m_changeIcn;	// 改变开锁状态

		bool TweenScale_En;	// 按下效果放大
		bool TweenScale_De;	// 按下效果恢复

		/// <summary>
		/// Remaining seconds of the current run. A value equal to Task.CD means idle, and
		/// TriggerTask only starts a run from that state.
		/// </summary>
		[HideInInspector] public float cd = 0f;//冷却时间秒数
	
		// 初始化
		void Start () {

			// OnDestroy undoes each of these subscriptions.
			GameGlobal.Mc_1 += Event_Mc;
			GameGlobal.UpdateUI_TaskUI += UpdateMoney;
			GameGlobal.Auto_Task += AutoTask;

			// 添加监听
			UIEventListener.Get (TriggerOptnBtn).onClick = TriggerOption;
			UIEventListener.Get (TriggerTskBtn).onClick = TriggerTask;

			// 获取子对象
			Img = transform.FindChild ("Img").GetComponent<UITexture>();	
			// These lookups must come before IsChangeIcn and UpdateUI, which use TaskImg,
			// TaskBg_Active, State_R and the State_L objects.
			TaskBg_Active = transform.FindChild ("TskBtn").FindChild ("TskBg_Active").gameObject;
			TaskBg_Getting = transform.FindChild ("TskBtn").FindChild ("TskBg_Getting").gameObject;
			TaskBg_Active.SetActive (false);
			TaskBg_Getting.SetActive (false);
			TaskImg = transform.FindChild ("TaskImg").GetComponent<UISprite> ();
			State_L_1 = transform.FindChild ("State_L_1").gameObject;
			State_L_2 = transform.FindChild ("State_L_2").gameObject;
			State_L_3 = transform.FindChild ("State_L_3").gameObject;
			
			// Runs before UpdateUI, which sets it true again for a task that already has a level.
			IsChangeIcn = false; 
			Img.gameObject.SetActive (false);

			UpdateUI ();
			AutoTask ();
			Event_Mc ();
		
		}

		// 更新控制
		void Update () {

			// A row with an empty cost does nothing per frame.
			if (Task.GradeUp_Cost == string.Empty)
				return;

			// Task_Levels is keyed by task ID, so entry ID-1 is the previous task. A recorded
			// level of 0 keeps this row dimmed at alpha 0.4. Any other level, or no entry at all,
			// unlocks it.
			if (GameGlobal.curPlayer.Task_Levels.ContainsKey (Task.ID-1)) {
				if (GameGlobal.curPlayer.Task_Levels [Task.ID-1] == 0 ) {
					if (!IsChangeIcn) {
						if (TaskImg.alpha >= 1.0f) {
							TaskImg.alpha = 0.4f;
						}
					}
				} else {
					if (!IsChangeIcn) {
						IsChangeIcn = true;
					}
				}
			} else {
				if (!IsChangeIcn) {
					IsChangeIcn = true;
				}
			}

			// 按下效果
			if (TweenScale_En) {
				// Same pulse as the soldier row: growth of dt*7 per frame (capped at 0.5) up to
				// 1.5, then shrinking at dt*10 and snapping to 1.
				if (Level.transform.localScale.x < 1.5f) {
					Level.transform.localScale += Vector3.one * Mathf.MoveTowards (0f, 0.5f, Time.deltaTime * 7);	// 逐渐放大
				} else {
					// 缩小
					TweenScale_De = true;
				}
			}
			if (TweenScale_De) {
				Level.transform.localScale -= Vector3.one * Mathf.MoveTowards (0f, 0.5f, Time.deltaTime * 10);	// 逐渐缩小
				TweenScale_En = false;
				if (Level.transform.localScale.x <= 1f) {
					Level.transform.localScale = new Vector3 (1f, 1f, 1f);
					TweenScale_De = false;
				}
			}

			// Rows with an ID up to CurAutoTask run on their own. Later rows count down only after
			// TriggerTask sets IsTriggeredTask.
			if (Task.ID > GameGlobal.curPlayer.CurAutoTask && !IsTriggeredTask ) return;	// 非激活状态

			// 刷新任务时间
			if (cd > 0) {
				// Time runs at test.task_rate times real time. When cd drops below zero, it is
				// refilled to Task.CD and IsTriggeredTask is set false, which calls
				// Task.AddMoney(1). Automatic rows count down again on the next frame because cd
				// is full.
				cd -= Time.deltaTime * test.task_rate;
				ShowRestTime (cd);
				if (cd < 0) {
					cd = Task.CD;
					ShowRestTime (cd);
					UpdateStateTxt ();
					IsTriggeredTask = false;
					return;
				}
			}
		}

		// 监听资源变化
		public void Event_Mc() {
			
			if (Task.Level == Task.MaxLevel) {
				return;
			}
			
			string nowCost = GameGlobal.Num_Multiply (Task.GradeUp_Cost,
			                                    1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
			
			
			// Toggles the button only when its visibility changes. At max level, the early return
			// leaves the button that LevelMax forced on.
			if (!TriggerOptnBtn.activeInHierarchy) {
				if (GameGlobal.NumCompareTo (GameGlobal.curPlayer.CurMoney_1.GetMoney(), nowCost, true)) {
					TriggerOptnBtn.SetActive (true);
				}
			} else {
				if (!GameGlobal.NumCompareTo (GameGlobal.curPlayer.CurMoney_1.GetMoney(), nowCost, true)) {
					TriggerOptnBtn.SetActive (false);
				}
			}
		}

		// 更新UI
		public void UpdateUI () {

			// Copies the saved task with the same ID, then overrides Level with this ID's entry in
			// Task_Levels, if there is one.
			for(int i = 0; i < GameGlobal.curPlayer.Tasks.Count; i++) {
				if (GameGlobal.curPlayer.Tasks[i].ID == Task.ID) {
					Task.Copy(Task, GameGlobal.curPlayer.Tasks[i]);
					break;
				}
			}
			foreach (KeyValuePair<int, int> pair in GameGlobal.curPlayer.Task_Levels) {
				if (pair.Key == Task.ID) {
					Task.Level = pair.Value;
					break;
				}
			}

			// Resets the countdown to a full, idle run.
			cd = Task.CD;
			ShowRestTime (cd);
			UpdateStateTxt ();

			Name.text = Task.Name;
			State_R.floatSpacingX = 1;
			Tips.floatSpacingX = 1;
			Tips.text = "[00ffff]" + Task.Tips + "[-]";
			Level.text = "[788dab]Lv." + Task.Level.ToString () + "[-]";
			UpdateMoney ();

			// Icn is looked up here because LevelMax below uses it.
			Icn = transform.FindChild ("Icn").gameObject;
			if (Task.Level > 0) {
				IsChangeIcn = true;
			}

			LevelMax ();
		}		


		public void UpdateMoney () {

			// Rewards scale up by TaskAward_Rate and costs scale down by GradeUp_Cost_Reduce, so
			// with a rate of 0.5 a gold value of 200 shows as 300.
			Gold.text = GameGlobal.CorrectForm(GameGlobal.Num_Multiply (Task.Gold, 
			                                                                1f + GameGlobal.curPlayer.TaskAward_Rate));
			Task.GetGradeUpCost ();
			Cost.text = "[FFD700]" + GameGlobal.Num_Multiply (Task.GradeUp_Cost,
			                                 1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);

			Level_Plus.text = "+" + GameGlobal.CorrectForm(GameGlobal.Num_Multiply (Task.Level_Plus, 
			                                                                1f + GameGlobal.curPlayer.TaskAward_Rate));

		}

		public void UpdateStateTxt () {
			// A locked task shows State_R. Task 1 shows it only when entry 0 of Task_Levels is
			// non-zero, and hides it when there is no entry.
			if (Task.Level == 0) {		// 未激活
				if (Task.ID != 1) {		// 非1号任务
					SetActiveUI(State_R.gameObject, true);
				} else {
					if (GameGlobal.curPlayer.Task_Levels.ContainsKey (Task.ID - 1)) {
						if (GameGlobal.curPlayer.Task_Levels [Task.ID-1] != 0) {
							SetActiveUI(State_R.gameObject, true);
						}
					} else {
						SetActiveUI(State_R.gameObject, false);
					}
				}
			} else {
				// A manual task whose countdown is full shows the waiting state.
				if (GameGlobal.curPlayer.CurAutoTask < Task.ID && cd == Task.CD) {		// 等待任务
					SetActiveUI(State_L_2, true);
					SetActiveUI(State_L_3, false);
				}
			}
		}

		// 自动任务
		public void AutoTask () {
			// Automatic tasks hide the locked hint and show the started label and the running
			// background.
			if (Task.Level < 1) {
				return;	// 未激活状态
			}
			SetActiveUI(State_R.gameObject, false);


			if (Task.ID > GameGlobal.curPlayer.CurAutoTask) {
				return;	// 非自动任务
			}
			SetActiveUI(State_L_1, true);			// 显示已开始(蓝色字体)
			SetActiveUI(TaskBg_Getting, true);
		}

		// 监听任务响应
		private void TriggerTask (GameObject btn) {
			if (Task.Level < 1) {
				return;	// 未激活状态
			}
			GuideCtrl.Instance.CanCompleteGuide (TriggerTskBtn.name, 3);	// 检测新手引导 3号教程
			// A click on a task that is already running is ignored; only a full countdown starts a
			// new run.
			if (this.cd < Task.CD)	// 进行中完成不变换状态
			    return;
			this.IsTriggeredTask = true;
			SetActiveUI(State_L_2, false);
			SetActiveUI(State_L_3, true);
		}
		// 监听升级响应
		private void TriggerOption (GameObject btn) {
			GameCtrl.Instance.PlayAudio (1);
			if (Task.Level >= Task.MaxLevel) {
				return;
			}			
			this.IsTriggeredOptn = true;	
		}

		public void TriggerBtn_Guide_Task () {
			GuideCtrl.Instance.CanCompleteGuide(TriggerOptnBtn.name, 2);
		}

		// 显示剩余时间
		private void ShowRestTime (float cd) {
			// Splits seconds into h:m:s, so a cd of 3725.4 gives 01:02:05. The bar fills as (CD -
			// cd) / CD, so a fresh run starts empty.
			int hour = Mathf.FloorToInt (cd/ 3600);
			int minute = Mathf.FloorToInt ((cd- hour*3600) / 60);
			int second = Mathf.FloorToInt (cd - hour*3600 - minute*60);
			
			Time_.text = "[eae9ff]" + hour.ToString ("00") + ":" + minute.ToString ("00") +
				":" + second.ToString ("00") + "[-]";
			
			Progress.fillAmount = (Task.CD - cd) / Task.CD;
		}

		// 已经满级的处理
		private void LevelMax () {
			if (Task.Level != Task.MaxLevel) {
				return;
			}
			
			Cost.text = "Max";					// 更新费用文本
			Level_Plus.text = string.Empty;		// 更新描述文本
			
			// Unlike the soldier row, the button stays visible at max level.
			Icn.SetActive (false);		// 隐藏UI元素

			// 满级状态
			if (!TriggerOptnBtn.activeInHierarchy) {
				TriggerOptnBtn.SetActive (true);	
			}
		}

		// 可操作状态
		public bool IsChangeIcn {
				get {
						return m_changeIcn;
				}
				set {
						m_changeIcn = value;
						if (value) {
								TaskImg.alpha = 1.0f;
						}
						// Only manual tasks drive the active background; automatic ones use
						// TaskBg_Getting from AutoTask. Setting false leaves TaskImg alpha
						// unchanged, because Update does the dimming.
						if (Task.ID > GameGlobal.curPlayer.CurAutoTask) {
							TaskBg_Active.SetActive (value);
						}
				}
		}
		// 已触发任务
		public bool IsTriggeredTask {
				get {
						return mIsTriTk;
				}
				set {
						// Every false assignment calls Task.AddMoney(1), including the one at the
						// end of each countdown.
						if (!value) {
								Task.AddMoney (1);

						}
						mIsTriTk = value;
						if (Task.ID > GameGlobal.curPlayer.CurAutoTask) {
								SetActiveUI(TaskBg_Getting, value);
						}
				}
		}
		// 已触发升级
		public bool IsTriggeredOptn {
				get {
						return mIsTriOptn;
				}
				set {
						if (value) {
								Task.LevelUp ();
								GuideCtrl.Instance.CanCompleteGuide (TriggerOptnBtn.name, Task.ID + 1);
								GuideCtrl.Instance.CanCompleteGuide (TriggerTskBtn.name, Task.ID + 1);
								
								// 刷新自动任务 必须在canCompleteGuide后 task.LevelUp后
								GameCtrl.Instance.UpdateAutoTask ();
								// The next task's state text depends on this task's level, so that
								// row is refreshed.
								foreach (KeyValuePair<int, SubUI_Task> pair in GameCtrl.Instance.SubUIs) {
									SubUI_Task tmp = pair.Value;
									if (tmp.Task.ID == this.Task.ID + 1) {
										tmp.UpdateStateTxt ();
										tmp = null;
										break;
									}
								}

								UpdateStateTxt ();
								// The active background stays on only while this task is still
								// manual after UpdateAutoTask.
								SetActiveUI(TaskBg_Active, Task.ID > GameGlobal.curPlayer.CurAutoTask);
								SetActiveUI(State_R.gameObject, false);
								TweenScale_En = true;
								TweenScale_De = false;
								Level.text = "[788dab]Lv." + Task.Level.ToString () + "[-]";
								Gold.text = GameGlobal.CorrectForm(GameGlobal.Num_Multiply (Task.Gold, 
		                   			                                             1f + GameGlobal.curPlayer.TaskAward_Rate));
								Cost.text = "[FFD700]" + GameGlobal.Num_Multiply (Task.GradeUp_Cost, 
		                    			                             1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
								Level_Plus.text = "+" + GameGlobal.CorrectForm(GameGlobal.Num_Multiply (Task.Level_Plus, 
																								1f + GameGlobal.curPlayer.TaskAward_Rate));
								
								LevelMax ();
								
								Event_Mc ();
						}
						mIsTriOptn = value;
				}
		}

		private void SetActiveUI(GameObject go, bool state) {
			// Compares against activeInHierarchy, so an object under an inactive parent still gets
			// SetActive called.
			if (go.activeInHierarchy == state) {
				return;
			}		
			go.SetActive (state);
		}


		public void OnDestroy () {
			// Removes the handlers added in Start so the global events stop calling this row once
			// it is destroyed.
			GameGlobal.Mc_1 -= Event_Mc;
			GameGlobal.UpdateUI_TaskUI -= UpdateMoney;
			GameGlobal.Auto_Task -= AutoTask;
		}
}
