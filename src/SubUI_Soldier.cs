/*
 * 脚本：Soldier子界面
 * 功能：
	1、动态生成士兵子界面
	2、升级兵种
	3、兵种随科技升级解锁
	4、补充皇家卫队兵力
 * 
 */
using UnityEngine;
using static Config;

/// <summary>
/// Drives one row of the soldier panel, and TypeID selects how the row behaves: -1 is the
/// troop-supply row, 0 is the royal guard row whose levels run in blocks of ten, and any other
/// value is a unit type gated by the player's city or legion progress. Update unlocks the row.
/// Event_Mc shows the button only when money covers the cost. A click goes through IsTriggeredOptn,
/// which levels up and redraws.
/// </summary>
public class SubUI_Soldier : MonoBehaviour {

		public OptionType CurType;		// 子界面类型

		public int PrefabID;					// 兵种预制件ID
		/// <summary>
		/// UpdateUI fills this from the entry with the same ID in GameGlobal.curPlayer.Soldiers.
		/// </summary>
		public Soldier Soldier = new Soldier();	// 士兵实体类

		public UILabel Name;			// 文本：名字
		public UILabel Tips;			// 文本：说明

		public UILabel Level;			// 文本：等级
		public UILabel Cost;			// 文本：升级费用

		public UILabel Des;				// 文本：描述
		public UILabel Level_Plus;		// 文本：Lv加成
		public UnityEngine.GameObject Icn;		// 图片：锁

		public UISprite Icon;				// 图片：图标
		public UnityEngine.GameObject Bar_Active;	// 图片：有可升级图标的背景框

		public UnityEngine.GameObject TriggerOptnBtn;	// 按钮：升级按钮

		private bool mIsTriOptn;			// 已触发升级

		private bool m_changeIcn;		// 切换开锁状态

		/// <summary>
		/// Together these flags drive the Level label pulse in Update. Setting En starts the
		/// growth, and once the scale reaches 1.5, De takes over until the label settles back at 1.
		/// </summary>
		bool TweenScale_En;	// 按下效果放大
		bool TweenScale_De;	// 按下效果恢复
		#region 缓存变量 -----------------------------------------
		/// <summary>
		/// Scratch holders for the table rows of the current level (_1) and the next level (_2).
		/// UpdateUI, LevelMax and IsTriggeredOptn overwrite them.
		/// </summary>
		private SoldierDef curDef_1 = new SoldierDef();
		private SoldierInfo curInfo_1 = new SoldierInfo();

		private SoldierDef curDef_2 = new SoldierDef();
		private SoldierInfo curInfo_2 = new SoldierInfo();
		#endregion -----------------------------------------------

		// 初始化
		void Start () {

			// Only the supply row below max level listens to Mc_1. Every row listens to Ec and to
			// the soldier UI refresh.
			if (Soldier.TypeID == -1 && Soldier.Level != Soldier.MaxLevel) {
				GameGlobal.Mc_1 += Event_Mc;

			}
			GameGlobal.Ec += Event_Mc;
			GameGlobal.UpdateUI_SoliderUI += UpdateMoneyCost;

			// 添加监听
			UIEventListener.Get (TriggerOptnBtn).onClick = TriggerOption;

			// UpdateUI runs first so that GradeUp_Cost and the lock state are set before Event_Mc
			// reads them.
			UpdateUI ();
			Event_Mc ();
		}
		void Update () {
		

			// A maxed row does no unlocking or animation. Once the player's soldier level passes
			// it by more than 10 (for example max 20 and player level 31), the highlight is
			// dropped.
			if (Soldier.Level == Soldier.MaxLevel) {
				if (GameGlobal.curPlayer.CurSoldierLevel - Soldier.Level > 10) {
					if (IsChangeIcn) {
						this.IsChangeIcn = false;
					}
				}
				return;
			}

			// Growth per frame is MoveTowards(0, 0.5, dt*7), which is dt*7 capped at 0.5. At 60
			// fps that is about 0.117, so the label reaches 1.5 in about five frames, then shrinks
			// at dt*10 and snaps to exactly 1.
			if (TweenScale_En) {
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

		
			// The supply row never unlocks here; only Event_Mc handles its button.
			if (Soldier.TypeID == -1) {
				return;
			}

			// For TypeID 1 (or anything under 2 here), the gate is the player's CityID. From
			// TypeID 2 up, it is the legion level at index TypeID - 2, so TypeID 3 reads
			// CurlLegion_Levels[1]. The gating value must exceed LimitLevel to unlock.
			if (Soldier.TypeID != 0) {
				if ((Soldier.TypeID - 1 -1) < 0) {
					if (GameGlobal.curPlayer.CityID <= Soldier.LimitLevel) {
						return;	// 时代未推进
					}
				} else {
					if (GameGlobal.curPlayer.CurlLegion_Levels [Soldier.TypeID - 1 - 1] <= Soldier.LimitLevel) {
						return;	// 地点未开始
					}
				}
				if (IsChangeIcn) {
					return;	// 可升级且未有可升级提示
				}

				// Setting IsChangeIcn true also runs Event_Mc, so the button appears at once if
				// money already covers the cost.
				this.IsChangeIcn = true;

				if (TriggerOptnBtn.GetComponent<BoxCollider>().enabled)
					return;		// 已可操作

				TriggerOptnBtn.GetComponent<BoxCollider>().enabled = true;

			} else {
				// The guard row unlocks once the player's soldier level reaches this row's level.
				if (GameGlobal.curPlayer.CurSoldierLevel < Soldier.Level) {
					return;	//	等级不足
				} else {
					if (IsChangeIcn) {
						return;	// 可升级且未有可升级提示
					}
					
					this.IsChangeIcn = true;
					
					if (TriggerOptnBtn.GetComponent<BoxCollider>().enabled)
						return;		// 已可操作
					
					TriggerOptnBtn.GetComponent<BoxCollider>().enabled = true;
				}
			}

		}

		// 更新补充费用
		public void UpdateSupplyCost () {
			// Only the supply row gets a supply cost; other rows keep their upgrade cost in
			// GradeUp_Cost.
			if (Soldier.TypeID != -1) {
				return;
			}
			string cost = ResourceCtrl.Instance.SupplyCost_Soldier ();

			Soldier.GradeUp_Cost = cost;
			Cost.text = cost;
		}

		// 监听：资源更新
		public void Event_Mc () {

			// Maxed rows keep the hidden button that LevelMax set.
			if (Soldier.Level == Soldier.MaxLevel) {
				return;
			}

			string nowCost = "";

			if (Soldier.TypeID == -1) {		// 补充士兵
				// When CanSupply fails, the button is hidden and no cost is compared.
				if (!Soldier.CanSupply ()) {
					TriggerOptnBtn.SetActive (false);
					return;
				}
				UpdateSupplyCost ();

				nowCost = Soldier.GradeUp_Cost;
			} else {
				// Locked upgrade rows return here, which leaves their button as UpdateUI or
				// LevelMax set it.
				if (Soldier.TypeID != -1 && !IsChangeIcn) {
					return;	// 升级状态
				}

				// The compared cost is the base cost scaled by the player's discount, so a
				// GradeUp_Cost_Reduce of 0.2 turns a cost of 100 into 80.
				nowCost = GameGlobal.Num_Multiply (Soldier.GradeUp_Cost,
					                         1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);

			}
		
			// The button is only toggled when its visibility would change. A supply row also turns
			// on its highlight when the button is switched on.
			if (GameGlobal.NumCompareTo (GameGlobal.curPlayer.CurMoney_1.GetMoney(),  nowCost, true)) {
				if (!TriggerOptnBtn.activeInHierarchy) {
					TriggerOptnBtn.SetActive (true);

					if (!IsChangeIcn) {
						if (Soldier.TypeID == -1) {		// 补充类显示UI			
							IsChangeIcn = true;
						}
					}
				}
			} else {
				if (TriggerOptnBtn.activeInHierarchy) {
					TriggerOptnBtn.SetActive (false);
				}
			}
		}
		// 更新UI
		public void UpdateUI () {
			// UpdateSupplyCost runs before the ID check, so it still runs for an entity whose ID
			// is -1.
			Tips.text = Soldier.Tips;

			UpdateSupplyCost ();

			if (Soldier.ID == -1) {
				return;	// 已升级完成
			}

			// Refreshes this row's Soldier from the player's saved soldier with the same ID. If
			// none matches, the current values stay.
			for (int i = 0; i < GameGlobal.curPlayer.Soldiers.Count; i++) {
				if (GameGlobal.curPlayer.Soldiers[i].ID == Soldier.ID) {
					Soldier.Copy(Soldier, GameGlobal.curPlayer.Soldiers[i]);
					break;
				}
			}

			if (Soldier.TypeID == 0) {		// 皇家卫队
				if (GameGlobal.curPlayer.CurSoldierLevel < Soldier.Level) {	// 未开启皇家卫队
					this.IsChangeIcn = false;
					TriggerOptnBtn.GetComponent<BoxCollider>().enabled = false;
				} else {
					// At a level that is a multiple of 10 below max, the guard row is locked again
					// until the player's soldier level reaches it.
					if (Soldier.Level % 10 == 0 && Soldier.Level != Soldier.MaxLevel) {
						this.IsChangeIcn = false;
						TriggerOptnBtn.GetComponent<BoxCollider>().enabled = false;
					} else {
						// Inserts a prefab for each guard level in the last ten levels ending at
						// Level. For Level 13, i runs from 4 to 13, so the inserted levels are 4
						// to 9, then 0, 1, 2, 3.
						for (int i = Mathf.Max (0, Soldier.Level - 9); i <= Soldier.Level; i++) {
							if (i == 0) {
								continue;
							}
							GameGlobal.InsertSoldierPrefab (
								new SoldierData () {
									id = Soldier.PrefabID,
									level = i % 10
								}
							);
						}
					}
				}
			} else {
				// Same CityID or legion-level gate as in Update, used here only to lock the row.
				if ((Soldier.TypeID -1 -1) < 0) {
					if (GameGlobal.curPlayer.CityID <= Soldier.LimitLevel) {
						this.IsChangeIcn = false;
						TriggerOptnBtn.GetComponent<BoxCollider>().enabled = false;
					}
				} else {
					if (GameGlobal.curPlayer.CurlLegion_Levels [Soldier.TypeID - 1 - 1] <= Soldier.LimitLevel) {
						this.IsChangeIcn = false;
						TriggerOptnBtn.GetComponent<BoxCollider>().enabled = false;
					}
				}
			}

			if (Soldier.ID > 10) {		// 已升级完成
				Name.text = "升级" + Soldier.Name;
			}
			// Unit rows show Level/MaxLevel. The guard row shows its place in the block of ten, so
			// Level 23 reads Lv.3/10 and Level 20 below max reads Lv.10/10.
			Level.text = Soldier.TypeID > 0 ? "Lv." + Soldier.Level.ToString () + "/[00ff00]" + Soldier.MaxLevel.ToString () : 
				"Lv." + ((Soldier.Level < Soldier.MaxLevel && Soldier.Level % 10 != 0) ? (Soldier.Level % 10) : 10).ToString () + "/[00ff00]10";
			// SoldierParser.Infos is keyed by level, and each SoldierList is indexed by TypeID.
			// The guard row shows attack as a number plus unit text; other rows show
			// SoldierNum_Plus.
			if (!SoldierParser.Infos.ContainsKey (Soldier.Level)) {
				Level_Plus.text = "+[FFD700]0";
			}
			else {
				curDef_1 = SoldierParser.Infos [Soldier.Level];
				// Returning here also skips the cost, description and LevelMax updates below.
				if (Soldier.TypeID >= curDef_1.SoldierList.Count) {
					return;	// 非特殊情景 退出
				}
				curInfo_1 = curDef_1.SoldierList[Soldier.TypeID];
				
				// 更新Lv
				Level_Plus.text = 
					(Soldier.TypeID == 0) ? 
					"+[FFD700]" + GameGlobal.CorrectForm(curInfo_1.Attack.ToString("f1") + curInfo_1.Attack_Str.Replace(" ", string.Empty))
					: "+[FFD700]" + curInfo_1.SoldierNum_Plus;	// 更新Lv加成文本
			}
			
			// 更新信息
			if (SoldierParser.Infos.ContainsKey (Soldier.Level + 1)) {
				curDef_2 = SoldierParser.Infos [Soldier.Level + 1];
				curInfo_2 = curDef_2.SoldierList [Soldier.TypeID];
				
				// 更新费用
				Soldier.GradeUp_Cost = curInfo_2.GradeUpCost_Str.Replace(" ", "") == "0" ? curInfo_2.GradeUpCost.ToString() : 
					curInfo_2.GradeUpCost.ToString() + curInfo_2.GradeUpCost_Str;

				// 添加Lv加成文本
				
				float baseNum = curInfo_2.Attack;
				// A unit text of "0" becomes "@", so both operands passed to Num_Addition carry a
				// unit string.
				string baseStr = curInfo_2.Attack_Str.Replace(" ", "") == "0" ? "@" : curInfo_2.Attack_Str;
				 
				if (SoldierParser.Infos.ContainsKey(Soldier.Level)) {
					curDef_1 = SoldierParser.Infos [Soldier.Level];
					curInfo_1 = curDef_1.SoldierList [Soldier.TypeID];
					
					string subStr = curInfo_1.Attack_Str.Replace (" ", "") == "0" ? curInfo_1.Attack.ToString () + "@" : 
						curInfo_1.Attack.ToString () + curInfo_1.Attack_Str;

					// Passing the current level's attack with a leading "-" subtracts it from the
					// next level's attack. This leaves the per-level increase in baseNum and
					// baseStr for Des.
					GameGlobal.Num_Addition(ref baseNum, ref baseStr, "-" + subStr);

					Des.text = (Soldier.TypeID == 0) ? "+[FFD700]" + GameGlobal.CorrectForm(baseNum.ToString() + baseStr)
						: "+[FFD700]" + (curInfo_2.SoldierNum_Plus - curInfo_1.SoldierNum_Plus).ToString();
				} else {
					Des.text = (Soldier.Level == Soldier.MaxLevel) ? "Max" :
						(Soldier.TypeID == 0 ? "+[FFD700]" + curInfo_2.Attack.ToString ("0.0") + curInfo_2.Attack_Str
					                         : "+[FFD700]" + curInfo_2.SoldierNum_Plus);
				}
			}
			

			// The inspector PrefabID is written into the entity after the copy from player data.
			// The cost text uses the same discount as Event_Mc.
			Soldier.PrefabID = PrefabID;
			Cost.text = GameGlobal.Num_Multiply (Soldier.GradeUp_Cost,
				                         1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);

			// Runs last, so a maxed row overwrites the cost and description set above and hides
			// its button.
			LevelMax ();

		}

		// 更新士兵补充费用
		public void UpdateMoneyCost () {
			UpdateSupplyCost ();
			Event_Mc ();
		}

		// 监听响应
		private void TriggerOption (GameObject btn) {
			// The click sound plays even when the row is already at max level.
			GameCtrl.Instance.PlayAudio (1);
			if (Soldier.Level >= Soldier.MaxLevel) {
				return;
			}			
			this.IsTriggeredOptn = true;	
		}

		public void Supply_Soldier () {

			// The "-" prefix is used both in the money comparison and as the signed amount passed
			// to ChangeMoney_1.
			string nowCost = "-" + Soldier.GradeUp_Cost; 

			if (!GameGlobal.NumCompareTo (GameGlobal.curPlayer.CurMoney_1.GetMoney(), nowCost,
					                          true)) {
					return;
			}
			// No supply is given while CurSoldierEdr is 100 or more.
			if (GameGlobal.curPlayer.CurSoldierEdr >= 100) {
				return;
			}
			GameGlobal.ChangeMoney_1 (nowCost, true);
			// Adds 5% of the maximum troop count, rounded, so a MaxSoldierNum of 300 adds 15.
			GameGlobal.ChangeCurSoldierNum (Mathf.RoundToInt(GameGlobal.curPlayer.MaxSoldierNum * 0.05f));

		}

		public void TriggerBtn_Guide_Solider () {
				// Same guide step as the IsTriggeredOptn setter. Guide 3 completes directly once a
				// non-supply row is above level 1 and the player's guide type is not Soldier.
				// Otherwise GuideCtrl checks this button with trigger type 2 for the guard row or
				// 3 for others.
				if (Soldier.TypeID == -1)	return;

				if (Guide.Instance.CanGuide (3)) {
						int trigType = Soldier.TypeID == 0 ? 2 : 3;

						// 补充完成新手引导
						if (Soldier.TypeID != -1 &&
						    Soldier.Level > 1 && GameGlobal.curPlayer.Guide_Type != GuideType.Soldier) {
								Guide.Instance.CompleteGuide (3);
						} else {
								GuideCtrl.Instance.CanCompleteGuide (TriggerOptnBtn.name, trigType);
						}	
				}
		}

		// 满级处理
		private void LevelMax () {
			// Requires Infos to hold an entry for MaxLevel; otherwise the dictionary indexer
			// throws KeyNotFoundException.
			if (Soldier.TypeID == -1) {
				return;
			}
			if (Soldier.Level != Soldier.MaxLevel) {
				return;
			}
			curDef_1 = SoldierParser.Infos [Soldier.Level];
			curInfo_1 = curDef_1.SoldierList[Soldier.TypeID];
			
			// 更新Lv
			Level_Plus.text = 
				(Soldier.TypeID == 0) ? 
					"+[FFD700]" + GameGlobal.CorrectForm(curInfo_1.Attack.ToString("f1") + curInfo_1.Attack_Str.Replace(" ", string.Empty))
					: "+[FFD700]" + curInfo_1.SoldierNum_Plus;	// 更新Lv加成文本

			Cost.text = "Max";					// 更新费用文本
			Des.text = string.Empty;			// 更新描述文本

			Icn.SetActive (false);		// 隐藏UI元素			
			TriggerOptnBtn.SetActive (false);

		}

		// 可操作状态
		public bool IsChangeIcn {
				get {
						return m_changeIcn;
				}
				// Full icon opacity and an active bar mark an unlocked row, while alpha 0.4 marks
				// a locked one. Setting true reruns Event_Mc, so assigning it from inside Event_Mc
				// nests one more call.
				set {
						m_changeIcn = value;
						
						if (value) {
								Icon.alpha = 1.0f;
								Event_Mc ();
						} else {
								Icon.alpha = 0.4f;
						}
						Bar_Active.SetActive (value);
				}
		}
		// 已触发升级
		public bool IsTriggeredOptn {
				get {
						return mIsTriOptn;
				}
				set {
						// Only a true assignment performs an upgrade; false just stores the flag.
						if (value) {
								// 新手引导
								if (Guide.Instance.CanGuide (3)) {
										int trigType = Soldier.TypeID == 0 ? 2 : 3;

										// 补充完成新手引导
										if (Soldier.TypeID != -1 &&
										    Soldier.Level > 1 && GameGlobal.curPlayer.Guide_Type != GuideType.Soldier) {
												Guide.Instance.CompleteGuide (3);
										} else {
												GuideCtrl.Instance.CanCompleteGuide(TriggerOptnBtn.name, trigType);
										}	
								}

								// 触发操作
								Soldier.LevelUp ();

								if (Soldier.TypeID == 0) {
									// Guard upgrades also call SoldierEnduring with 0 and false.
									ResourceCtrl.Instance.SoldierEnduring(0.0f, false);
								}
	
								TweenScale_En = true;
								TweenScale_De = false;
								Level.text = 
									Soldier.TypeID > 0 ? "Lv." + Soldier.Level.ToString () + "/[00ff00]" + Soldier.MaxLevel.ToString () : 
										"Lv." + (Soldier.Level % 10 == 0 ? 10 : Soldier.Level % 10).ToString () + "/[00ff00]10";

								// Called here so that a row that has just reached max shows Max
								// even when the next-level data is missing and the setter returns
								// below.
								LevelMax ();
								
								if (!SoldierParser.Infos.ContainsKey (Soldier.Level + 1)) {
									return;
								}
								
								curDef_1 = SoldierParser.Infos [Soldier.Level];

								curDef_2 = SoldierParser.Infos [Soldier.Level + 1];
								if (Soldier.TypeID >= curDef_1.SoldierList.Count) {
										return;	// 非特殊情景 退出
								}
								curInfo_1 = curDef_1.SoldierList[Soldier.TypeID];
								curInfo_2 = curDef_2.SoldierList [Soldier.TypeID];

								
								// Unlike in UpdateUI, a plain-number cost is rounded to an integer
								// here, so 99.6 becomes "100".
								Soldier.GradeUp_Cost = curInfo_2.GradeUpCost_Str.Replace(" ", "") == "0"
									? Mathf.RoundToInt((float)curInfo_2.GradeUpCost).ToString() : 
							curInfo_2.GradeUpCost.ToString() + curInfo_2.GradeUpCost_Str; // 品级升级费用
								
								// 更新Lv
								Level_Plus.text = 
									(Soldier.TypeID == 0) ? 
									"+[FFD700]" + GameGlobal.CorrectForm(curInfo_1.Attack.ToString("f1") + curInfo_1.Attack_Str.Replace(" ", string.Empty))
									: "+[FFD700]" + curInfo_1.SoldierNum_Plus;	// 更新Lv加成文本

								// 更新费用文本
								Cost.text = GameGlobal.Num_Multiply (Soldier.GradeUp_Cost,
								                                1f - GameGlobal.curPlayer.GradeUp_Cost_Reduce);

								// 更新Lv加成文本
								float baseNum = curInfo_2.Attack;
								string baseStr = curInfo_2.Attack_Str.Replace(" ", "") == "0" ? "@" : curInfo_2.Attack_Str;
								string subStr = curInfo_1.Attack_Str.Replace (" ", "") == "0" ? curInfo_1.Attack.ToString () + "@" : 
										curInfo_1.Attack.ToString () + curInfo_1.Attack_Str;
								subStr = "-" + subStr;
								GameGlobal.Num_Addition(ref baseNum, ref baseStr, subStr);

								Des.text = (Soldier.TypeID == 0) ? "+[FFD700]" + GameGlobal.CorrectForm(baseNum.ToString() + baseStr)
										: "+[FFD700]" + (curInfo_2.SoldierNum_Plus - curInfo_1.SoldierNum_Plus).ToString();

								// Called again after the texts above so that a maxed row shows Max
								// instead of the cost just written.
								LevelMax ();
								
								// Rechecks button visibility against the new cost.
								Event_Mc ();
						} 
						mIsTriOptn = value;
				}
		}
}
