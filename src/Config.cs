/*
 * Holds the game's serializable records and small helper classes, nested in one static class. Each
 * upgradeable record changes its own fields when bought and charges one of the player's three
 * currencies through GameGlobal. It then stores a fresh copy of itself in the matching list on
 * GameGlobal.curPlayer, replacing the entry with the same ID. UI_Refresh keeps a shared per-panel
 * counter: skill upgrades raise it, and Refresh spends it on redraw callbacks. The other classes
 * choose audio sources and clips, track guide steps, step through cartoon frames and start a shop
 * payment.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
public static class Config
{
    /// <summary>
    /// 任务
    /// </summary>
    [Serializable]
    public class Task
    {
        /// <summary>
        /// LevelUp uses this ID to find the entry to replace in curPlayer.Tasks and as the key in
        /// curPlayer.Task_Levels.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 means the task is not bought yet: GetGradeUpCost prices level 0 from Gold, and the
        /// purchase that makes Level 1 records CurBuyTask instead of growing Gold.
        /// </summary>
        public int Level;
        public int MaxLevel;
        public int CD;
        public string Name=string.Empty;
        public string Tips=string.Empty;
        /// <summary>
        /// Base payout as a number string for GameGlobal's money helpers; each level-up after the
        /// first adds Level_Plus to it.
        /// </summary>
        public string Gold=string.Empty;
        public string Level_Plus=string.Empty;
        /// <summary>
        /// Price of the next level, rebuilt by GetGradeUpCost rather than set in the Inspector.
        /// LevelUp applies curPlayer.GradeUp_Cost_Reduce on top of it.
        /// </summary>
        [HideInInspector]
        public string GradeUp_Cost = string.Empty;
        /// <summary>
        /// Per-step price unit, used only once Level is above 0, where it is multiplied by
        /// 2*Level+15.
        /// </summary>
        public string GradeUp_Cost_Plus = string.Empty;
        public string AutoGradeUpCost_G=string.Empty;
        public string AutoGradeUpCost_D=string.Empty;
        /// <summary>
        /// Pays Gold into CurMoney_1, scaled by (1+TaskAward_Rate)*HeroPlus_Task*count. With
        /// TaskAward_Rate 0.5, HeroPlus_Task 1.2 and count 2, the factor is 1.5*1.2*2 = 3.6.
        /// </summary>
        public void AddMoney(int count=1)
        {
            string gold = GameGlobal.Num_Multiply(Gold, ((1 + GameGlobal.curPlayer.TaskAward_Rate) * GameGlobal.curPlayer.HeroPlus_Task*count));
            GameGlobal.ChangeMoney_1(gold,false);
        }
        /// <summary>
        /// Buys one level: it prices the current level, checks and deducts the discounted cost from
        /// CurMoney_1, raises Level, reprices and grows Gold. It then writes a fresh copy into
        /// curPlayer.Tasks and the new level into curPlayer.Task_Levels. At MaxLevel, or when the
        /// money check fails, nothing changes.
        /// </summary>
        public void LevelUp()
        {
            if (Level >= MaxLevel) return;
            // The price must come from the current Level before it changes, because GetGradeUpCost
            // depends on Level.
            GetGradeUpCost();
            // With GradeUp_Cost 200 and GradeUp_Cost_Reduce 0.25, the charged cost is 200
            // multiplied by 0.75, which is 150.
            string cost = GameGlobal.Num_Multiply(GradeUp_Cost, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
            // The check runs before Level or money change, so a failed purchase leaves the task
            // exactly as it was.
            if(!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), cost)) return;
            Level++;
            // The discounted cost is charged by prefixing "-" to the amount string.
            GameGlobal.ChangeMoney_1("-" + cost,false);
            // Runs again after Level++, so GradeUp_Cost now holds the undiscounted price of the
            // following level, ready for the panel and the next call.
            GetGradeUpCost();
            // Level 1 is the purchase itself: Gold keeps its base value, and CurBuyTask is raised
            // to this ID if the ID is higher. Every later level adds Level_Plus to Gold.
            if (Level != 1)
                Gold = GameGlobal.MoneyTool_Add(Gold, Level_Plus).GetMoney();
            else
                GameGlobal.curPlayer.CurBuyTask = Mathf.Max(GameGlobal.curPlayer.CurBuyTask, ID);
            // The stored entry is a separate object, so later edits to this instance reach
            // curPlayer.Tasks only when the next LevelUp stores a new copy.
            Task task = new Task();
            task.Copy(task, this);
            // Only the first entry with this ID is removed before the copy is appended, so the
            // entry moves to the end of the list.
            for (int i = 0; i < GameGlobal.curPlayer.Tasks.Count;i++)
                if (GameGlobal.curPlayer.Tasks[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.Tasks.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.Tasks.Add(task);

            // The Remove inside the foreach is followed at once by break, so the enumerator never
            // advances after the dictionary has changed.
            foreach (KeyValuePair<int, int> task_Level in GameGlobal.curPlayer.Task_Levels)
                if (task_Level.Key == ID)
                {
                    GameGlobal.curPlayer.Task_Levels.Remove(ID);
                    break;
                }
            // Dictionary.Add throws on an existing key; the removal above guarantees the key is
            // absent.
            GameGlobal.curPlayer.Task_Levels.Add(task.ID, task.Level);
            task = null;           
        }
        public void GetGradeUpCost()
        {
            // Level 0 costs Gold*5. From level 1 on, the cost is GradeUp_Cost_Plus*(2*Level+15),
            // so Level 3 gives a factor of 21 and Level 4 a factor of 23.
            GradeUp_Cost = Level == 0 ? GameGlobal.Num_Multiply(Gold, 5) : GameGlobal.Num_Multiply(GradeUp_Cost_Plus, Level + Level + 15);
        }
        /// <summary>
        /// Copies fields from task_C into task. Callers use the form x.Copy(x, this), so the
        /// receiver itself plays no part. Tips is not among the copied fields.
        /// </summary>
        public void Copy(Task task,Task task_C)
        {
            task.ID = task_C.ID;
            task.Level = task_C.Level;
            task.Name = task_C.Name;
            task.Gold = task_C.Gold;
            task.Level_Plus = task_C.Level_Plus;
            task.MaxLevel = task_C.MaxLevel;
            task.CD = task_C.CD;
            task.GradeUp_Cost = task_C.GradeUp_Cost;
            task.GradeUp_Cost_Plus = task_C.GradeUp_Cost_Plus;
            task.AutoGradeUpCost_G = task_C.AutoGradeUpCost_G;
            task.AutoGradeUpCost_D = task_C.AutoGradeUpCost_D;
        }
        /// <summary>
        /// Rewrites Name in place through GameGlobal.ConvertUtf, and Format_Utf does the same
        /// through GameGlobal.FormUtf. Each call converts the current value again.
        /// </summary>
        public void Format_Unicode()
        {
            Name = GameGlobal.ConvertUtf(Name);
        }
        public void Format_Utf()
        {
            Name = GameGlobal.FormUtf(Name);
        }
    }
    /// <summary>
    /// 后勤官
    /// </summary>
    [Serializable]
    public class Quartermaster
    {
        public int ID;
        /// <summary>
        /// Decides how LevelUp applies the level table. 0 takes an attack value. Other types take
        /// percent and survival values, and 2 to 4 also fill a food level slot and a HeroData
        /// percent. -1 marks a supply entry that CanSupply checks.
        /// </summary>
        public int TypeID;
        public int Level;
        /// <summary>
        /// Survival value taken from the level table for non-weapon types; it is also written to
        /// curPlayer.CurArmorDefend.
        /// </summary>
        [HideInInspector]
        public int SurivalNum;
        public int MaxLevel;
        public int CD;
        public int GradeUp_Cost_D;
        public int GradeUp_Cost_Plus;
        /// <summary>
        /// Attack bonus as a number string. Non-weapon types set it to "0".
        /// </summary>
        [HideInInspector]
        public string Attack = "0.0";
        /// <summary>
        /// Multiplier that LevelUp clamps to at least 1. For TypeID 2 to 4 it is copied to the
        /// matching HeroData.AttackPercent field.
        /// </summary>
        [HideInInspector]
        public float AttackPercentPlus = 1f;
        public string Name=string.Empty;
        public string Tips =string.Empty;
        /// <summary>
        /// Fixed price: LevelUp never changes it, so every level costs the same before the
        /// reduction is applied.
        /// </summary>
        public string GradeUp_Cost_G = string.Empty;

        public string Level_AtPlus=string.Empty;
        
        /// <summary>
        /// Charges the discounted GradeUp_Cost_G from CurMoney_1 and raises Level, then stores a
        /// copy in curPlayer.Quartermasters. From level 2 on, it applies the new level's table row
        /// to this object, to player fields and to HeroData.
        /// </summary>
        public void LevelUp()
        {
            if (Level >= MaxLevel)
                return;
            string cost_g=GameGlobal.Num_Multiply(GradeUp_Cost_G,1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
            if(!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(),cost_g)) return;
            // Money is deducted before Level++, and both happen before any table lookup, so an
            // early return below still leaves the purchase made.
            GameGlobal.ChangeMoney_1("-"+cost_g,false);
            Level++;
            Quartermaster quartermaster = new Quartermaster();
            quartermaster.Copy(quartermaster, this);
            for (int i = 0; i < GameGlobal.curPlayer.Quartermasters.Count; i++)
                if (GameGlobal.curPlayer.Quartermasters[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.Quartermasters.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.Quartermasters.Add(quartermaster);

            // Buying level 1 only unlocks the entry; stats come from the table starting at level
            // 2.
            if (Level == 1)
                return;
            // If there is no row for the new level, or TypeID lies beyond the row's list, the
            // stats keep their previous values even though the level was paid for.
            if (!QuartarmasterParser.Infos.ContainsKey(Level))
                return;
            QuartarmasterDef quartarmasterDef_C = QuartarmasterParser.Infos[Level];
            if(TypeID >= quartarmasterDef_C.QuartarmasterList.Count)
                return;
            QuartarmasterInfo quartarmasterInfo =quartarmasterDef_C.QuartarmasterList[TypeID];
            if(TypeID == 0)//武器
            {
                // Suffix "0" (after removing spaces) gives just the number, so Attack 35 with
                // suffix "0" gives "35". Any other suffix is appended to the number.
                Attack = quartarmasterInfo.Attack_Star.Replace(" ",string.Empty)=="0"? quartarmasterInfo.Attack.ToString() : quartarmasterInfo.Attack.ToString() + quartarmasterInfo.Attack_Star.Replace(" ",string.Empty);
            }
            else
            {
                // TypeID 2, 3 and 4 write slots 0, 1 and 2 of CurFoodLevels; TypeID 1 writes none.
                if (TypeID >= 2)
                    GameGlobal.curPlayer.CurFoodLevels[TypeID - 2] = Level;
                Attack = "0";
                AttackPercentPlus = quartarmasterInfo.AttackPercentPlus;
                SurivalNum = quartarmasterInfo.SurivalRate;
                GameGlobal.curPlayer.CurArmorDefend = SurivalNum;
            }
            // A table value of 0.8 becomes 1, so a percent bonus never lowers attack.
            AttackPercentPlus = Mathf.Max(1f,AttackPercentPlus);
            // Chooses what the panel shows. An Attack string of two or more characters is
            // formatted; otherwise a multiplier of exactly 1 shows SurivalNum, and any other
            // multiplier is shown itself. For example, Attack "0" with multiplier 1.2 shows "1.2".
            Level_AtPlus = Attack.Length >= 2 ? GameGlobal.CorrectForm(Attack) : AttackPercentPlus == 1 ? SurivalNum.ToString() : AttackPercentPlus.ToString();
            // Adds this entry's Attack to the HeroData.Attak_Power base; non-weapon types add "0".
            HeroData.Instance.AttackPower = GameGlobal.MoneyTool_Add(HeroData.Attak_Power, Attack).GetMoney();
            // TypeID 0 and 1 set no percent field.
            switch(TypeID)
            {
                case 2:
                    HeroData.Instance.AttackPercent_1 = AttackPercentPlus;
                    break;
                case 3:
                    HeroData.Instance.AttackPercent_2 = AttackPercentPlus;
                    break;
                case 4:
                    HeroData.Instance.AttackPercent_3 = AttackPercentPlus;
                    break;
            }  
            // The stored copy takes the new level's stats as well.
            quartermaster.Copy(quartermaster, this);
        }
        /// <summary>
        /// Only supply entries (TypeID -1) can be used. ID -1, -2 and -3 check weapon, armor and
        /// food endurance against their ResourceCtrl maximum. Any other ID counts as not full and
        /// returns true.
        /// </summary>
        public bool CanSupply()
        {
            if (TypeID != -1)
                return false;
            bool isFull=false;
            switch(ID)
            {
                case -1:
                    isFull=GameGlobal.curPlayer.CurWeaponEdr == ResourceCtrl.MaxWeaponEdr;
                    break;
                case -2:
                    isFull=GameGlobal.curPlayer.CurArmorEdr == ResourceCtrl.MaxArmorEdr;
                    break;
                case -3:
                    isFull=GameGlobal.curPlayer.CurFoodEdr == ResourceCtrl.MaxFoodEdr;
                    break;
            }
            return !isFull;
        }

        /// <summary>
        /// Copies into the first argument from the second. Name and Level_AtPlus are carried over,
        /// but Tips is not.
        /// </summary>
        public void Copy(Quartermaster quartermaster, Quartermaster quartermaster_C)
        {
            quartermaster.ID = quartermaster_C.ID;
            quartermaster.Level = quartermaster_C.Level;
            quartermaster.Name = quartermaster_C.Name;
            quartermaster.TypeID = quartermaster_C.TypeID;
            quartermaster.Attack = quartermaster_C.Attack;
            quartermaster.AttackPercentPlus = quartermaster_C.AttackPercentPlus;
            quartermaster.MaxLevel = quartermaster_C.MaxLevel;
            quartermaster.CD = quartermaster_C.CD;
            quartermaster.SurivalNum = quartermaster_C.SurivalNum;
            quartermaster.GradeUp_Cost_Plus = quartermaster_C.GradeUp_Cost_Plus;
            quartermaster.GradeUp_Cost_D = quartermaster_C.GradeUp_Cost_D;
            quartermaster.GradeUp_Cost_G = quartermaster_C.GradeUp_Cost_G;
            quartermaster.Level_AtPlus = quartermaster_C.Level_AtPlus;
        }
        public void Format_Unicode()
        {
            Name = GameGlobal.ConvertUtf(Name);
        }
        public void Format_Utf()
        {
            Name = GameGlobal.FormUtf(Name);
        }
    }
    /// <summary>
    /// 士兵
    /// </summary>
    [Serializable]
    public class Soldier
    {
        public int ID;
        public int TypeID;
        public int PrefabID;
        /// <summary>
        /// Starts at 1, so the first LevelUp reads the table row for level 2.
        /// </summary>
        public int Level=1;
        public int LimitLevel;
        public int MaxLevel;
        /// <summary>
        /// Per-level increase in the soldier count cap, set from the table for TypeID other than 0.
        /// </summary>
        public long SoliderNumAdd;
        public string Attack="0";
        public string Name=string.Empty;
        public string Tips=string.Empty;
        /// <summary>
        /// After LevelUp this holds the undiscounted price of the level just bought, not the next
        /// one.
        /// </summary>
        public string GradeUp_Cost = string.Empty;
        /// <summary>
        /// Reads the table row for Level+1 and builds the price from it. It checks the discounted
        /// price against CurMoney_1, raises Level, stores a copy and charges the money. Then it
        /// applies either soldier attack and prefab changes (TypeID 0) or legion cap changes (other
        /// types).
        /// </summary>
        public void LevelUp()
        {
            #region
            if (Level >= MaxLevel)return;
            // With no row for the next level, or a TypeID beyond that row's list, nothing changes
            // and nothing is charged.
            if (!SoldierParser.Infos.ContainsKey(Level + 1))return;
            SoldierDef soldierDef_C=SoldierParser.Infos[Level + 1];
            if (TypeID >= soldierDef_C.SoldierList.Count)
                return;
            SoldierInfo soldierInfo=soldierDef_C.SoldierList[TypeID];
            // With suffix "0", GradeUpCost 1234.6 becomes "1235"; with any other suffix the number
            // is written unrounded, followed by the suffix.
            GradeUp_Cost = soldierInfo.GradeUpCost_Str.Replace(" ", string.Empty)=="0"?Mathf.RoundToInt(soldierInfo.GradeUpCost).ToString() : soldierInfo.GradeUpCost.ToString() + soldierInfo.GradeUpCost_Str;
            string cost = GameGlobal.Num_Multiply(GradeUp_Cost, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
            if (TypeID == 0)
            {
                if(!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), cost))
                    return;
            }
            else
            {
                if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), cost))
                    return;
            }

            // Level and the stored copy change before the money is deducted. The money check above
            // is what keeps this order consistent.
            Level++;
            Soldier soldier = new Soldier();
            soldier.Copy(soldier, this);
            for (int i = 0; i < GameGlobal.curPlayer.Soldiers.Count; i++)
                if (GameGlobal.curPlayer.Soldiers[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.Soldiers.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.Soldiers.Add(soldier);
            GameGlobal.ChangeMoney_1("-" + cost,false);
            if (TypeID == 0)
            {
                // Same number-plus-suffix rule as the price, though this number is not rounded.
                Attack = soldierInfo.Attack_Str.Replace(" ", string.Empty) == "0" ? soldierInfo.Attack.ToString() : soldierInfo.Attack.ToString() + soldierInfo.Attack_Str;
                GameGlobal.curPlayer.CurSoldierAttack = Attack;
                GameGlobal.curPlayer.CurSoldierLevel = Mathf.Max(GameGlobal.curPlayer.CurSoldierLevel, Level);
                // Refreshes the stored copy so it carries the new Attack.
                soldier.Copy(soldier, this);
                // A prefab is added on odd levels below MaxLevel-1 and at MaxLevel itself. With
                // MaxLevel 20, levels 3, 5 … 17 and 20 add one, while 19 and all even levels below
                // 20 return here.
                if ((Level < MaxLevel && Level % 2 == 0) || Level == MaxLevel - 1)
                    return;
                // Level is mapped into 1 to 10: level 13 gives 3 and level 20 gives 10.
                GameGlobal.InsertSoldierPrefab(new SoldierData() { id = PrefabID, level =Level % 10 == 0 ? 10 : Level % 10 });
            }
            else
            {
                SoliderNumAdd = soldierInfo.SoldierNum_Plus;
                soldier.Copy(soldier, this);
                // TypeID 1 maps to legion slot 0, TypeID 2 to slot 1, and so on, both here and in
                // CurlLegion_Levels.
                GameGlobal.ChangeSoldierNumMx(soldierInfo.SoldierNum_Plus,(TypeID - 1));
                GameGlobal.curPlayer.CurlLegion_Levels[TypeID - 1] = Level;
                GameCtrl.Instance.InsertSubSoldierUI();
            }
            #endregion
        }
        /// <summary>
        /// Only the supply entry with TypeID -1 and ID -1 can be full, which is when soldier
        /// endurance equals ResourceCtrl.MaxSoldierEdr. Other IDs with TypeID -1 return true.
        /// </summary>
        public bool CanSupply()
        {
            if (TypeID != -1)
                return false;
            bool isFull = false;
            switch(ID)
            {
                case -1:
                    isFull=GameGlobal.curPlayer.CurSoldierEdr == ResourceCtrl.MaxSoldierEdr;
                    break;
            }
            return !isFull;
        }
        public void Copy(Soldier soldier, Soldier soldier_C)
        {
            soldier.ID = soldier_C.ID;
            soldier.Level = soldier_C.Level;
            soldier.TypeID = soldier_C.TypeID;
            soldier.PrefabID = soldier_C.PrefabID;
            soldier.Attack = soldier_C.Attack;
            soldier.MaxLevel = soldier_C.MaxLevel;
            soldier.SoliderNumAdd = soldier_C.SoliderNumAdd;
            soldier.GradeUp_Cost = soldier_C.GradeUp_Cost;
        }
    }
    /// <summary>
    /// 技能
    /// </summary>
    [Serializable]
    public class Skill
    {
        public int ID;
        public int SkillTypeID;
        public int Level=1;
        public int MaxLevel;
        /// <summary>
        /// Running total of the bonus, raised by GradeUP_Plus on each level. Most skill types write
        /// this total to a player field.
        /// </summary>
        public float Level_Plus;
        public float GradeUP_Plus;
        public string Name=string.Empty;
        public string Des=string.Empty;
        public string GradeUp_Cost=string.Empty;
        public string GradeUp_Cost_Plus = string.Empty;
        /// <summary>
        /// SkillTypeID 0 resets the run, with no level or price check. Any other type is a normal
        /// upgrade: it checks CurMoney_2, raises Level and Level_Plus, stores a copy, applies the
        /// type's effect and raises the price.
        /// </summary>
        public void LevelUp()
        {
            #region
            if (SkillTypeID == 0)
            {
                // The rebirth counter is incremented before ReBornAward is computed below.
                GameGlobal.curPlayer.ReBornCount++;
                GameGlobal.curPlayer.Task_Levels.Clear();
                GameGlobal.curPlayer.Tasks.Clear();
                GameGlobal.curPlayer.Quartermasters.Clear();
                // The task and quartermaster lists are cleared first, and these calls then fill
                // them again from their starting definitions.
                GameCtrl.Instance.Init_Task();
                GameCtrl.Instance.Init_Quartermaster();
                // Overwrites CurMoney_1 with a fixed starting amount rather than adding to it.
                GameGlobal.MoneyTool_Copy(GameGlobal.curPlayer.CurMoney_1, GameGlobal.Money_Tool("10.0A"));
                string reBornAward=string.Empty;
                reBornAward = GameGlobal.ReBornAward();
                GameGlobal.ChangeMoney_2(reBornAward);
                // The labels are rewritten after both currencies change, so they show the reset
                // balance and the award.
                ResourceCtrl.Instance.Money_1.text = GameGlobal.CorrectForm(GameGlobal.curPlayer.CurMoney_1.GetMoney());
                ResourceCtrl.Instance.Money_2.text = GameGlobal.CorrectForm(GameGlobal.curPlayer.CurMoney_2.GetMoney());
                GameGlobal.curPlayer.CityID = 1;
                GameGlobal.curPlayer.SubCityID = 0;
                GameGlobal.curPlayer.CurAutoTask = 0;
                HeroData.Instance.AttackPower = "1.0A";
                HeroData.Instance.AttackPercent = 0;
                // Victory state, auto-task reset and city HP reset put the hero back at the start
                // of city 1, section 0.
                HeroCtrl.Instance.IsVictory = true;
                GameCtrl.Instance.UpdateAutoTask();
                GameGlobal.ResetCityHp();
                GameCtrl.Instance.CityHP.fillAmount = 0;
                GameGlobal.MoneyTool_Copy(GameGlobal.curPlayer.CurCityHP, GameGlobal.curPlayer.CityHP);
                GameGlobal.curPlayer.Role_State = RoleState.Victory;
                // All endurances are refilled to 100, and armor defence and soldier count are set
                // to their starting values.
                GameGlobal.curPlayer.CurWeaponEdr = 100;
                GameGlobal.curPlayer.CurArmorEdr = 100;
                GameGlobal.curPlayer.CurFoodEdr = 100;
                GameGlobal.curPlayer.CurSoldierEdr = 100;
                GameGlobal.curPlayer.CurArmorDefend = 1;
                GameGlobal.curPlayer.CurSoldierNum = 1000;
                GameGlobal.InsertSoldierPrefab();
                // Needs a ResourceCtrl in the scene. The Enduring calls with 0 redraw the meters
                // from the values just set.
                ResourceCtrl resourceCtrl = UnityEngine.Object.FindObjectOfType<ResourceCtrl>();
                resourceCtrl.WeaponEnduring(0);
                resourceCtrl.ArmorEnduring(0);
                resourceCtrl.FoodEnduring(0);
                resourceCtrl.SoldierEnduring(0,false);
                resourceCtrl.CurSoliderNum.text = GameGlobal.curPlayer.CurSoldierNum + "/[00ff00]" + GameGlobal.curPlayer.MaxSoldierNum + "[-]";
                // Saving comes last, so the stored prefs hold the fully reset state.
                GameGlobal.SetPrefs();
            }
            else
            {
            if (Level >= MaxLevel)
                return;
            // The undiscounted GradeUp_Cost is compared with CurMoney_2; GradeUp_Cost_Reduce does
            // not apply to skills.
            if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(), GradeUp_Cost))
                return;
            Level++;
            // With Level_Plus 0.10 and GradeUP_Plus 0.05, two upgrades give 0.20.
            Level_Plus += GradeUP_Plus;
            Skill skill = new Skill();
            skill.Copy(skill, this);
            for (int i = 0; i < GameGlobal.curPlayer.Skills.Count; i++)
                if (GameGlobal.curPlayer.Skills[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.Skills.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.Skills.Add(skill);

            switch (SkillTypeID)
            {
                // This type sets SupportAttackPlus to the per-level step (GradeUP_Plus), not the
                // running total, and rebuilds support heroes in every FormationEdit in the scene.
                case 11:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.SupportAttackPlus = GradeUP_Plus;
                    HeroCtrl.Instance.SupportAttackPlus = true;
                    FormationEdit[] formationEdits = UnityEngine.Object.FindObjectsOfType<FormationEdit>();
                    for (int i = 0; i < formationEdits.Length; i++)
                        formationEdits[i].SetUpSupportHero();
                    break;
                case 12:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    HeroCtrl.Instance.AutoSupply = true;
                    break;
                case 13:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    // Task payouts read this through AddMoney's (1+TaskAward_Rate) factor. The
                    // task panel redraws at once if a callback is set.
                    GameGlobal.curPlayer.TaskAward_Rate = Level_Plus;
                    if (GameGlobal.UpdateUI_TaskUI != null)
                        GameGlobal.UpdateUI_TaskUI();
                    break;
                case 14:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.ToTalAttack_Rate = Level_Plus;
                    break;
                case 15:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.Critical_Rate = Level_Plus;
                    break;
                case 16:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    // The critical multiplier is the bonus plus 2, so Level_Plus 0.3 gives 2.3.
                    GameGlobal.curPlayer.Critical_damage = Level_Plus + 2;
                    break;
                case 17:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.HeroAttackSpeed_Plus = Level_Plus;
                    // Attack speed becomes 1 plus the bonus, so 0.25 gives 1.25.
                    HeroData.Instance.AttakSpeed = 1 + GameGlobal.curPlayer.HeroAttackSpeed_Plus;
                    break;
                case 18:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.GradeUp_Cost_Reduce = Level_Plus;
                    // Marks three panels for one redraw each through UI_Refresh.Refresh, so the
                    // new reduction shows in their prices.
                    Config.UI_Refresh.Messages["Task"] = 1;
                    Config.UI_Refresh.Messages["Quartermaster"] = 1;
                    Config.UI_Refresh.Messages["Soldier"] = 1;
                    break;
                case 19:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.DeadNum_Reduce = Level_Plus;
                    break;
                case 20:
                    GameGlobal.ChangeMoney_2("-" + GradeUp_Cost);
                    GameGlobal.curPlayer.SoliderMaxNum_Plus = Level_Plus;
                    // The cap is worked out again from its sources, scaled once by the cumulative
                    // Level_Plus.
                    GameGlobal.ChangeSoldierNumMx(GameGlobal.curPlayer.SoldierNumAdd[0], 0);
                    // Redraws the soldier count text after the cap has changed.
                    ResourceCtrl.Instance.SoldierNumTxt();
                    break;
            }
            // The price grows by GradeUp_Cost_Plus after each level, except for types 11 and 12,
            // which keep a flat price.
            if (SkillTypeID != 0 && SkillTypeID != 11 && SkillTypeID != 12)
                GradeUp_Cost = GameGlobal.MoneyTool_Add(GradeUp_Cost, GradeUp_Cost_Plus).GetMoney();
            // The stored copy takes the new price as well.
            skill.Copy(skill, this);
            }
            #endregion
        }
        public void Copy(Skill skill, Skill skill_C)
        {
            skill.ID = skill_C.ID;
            skill.Level = skill_C.Level;
            skill.SkillTypeID = skill_C.SkillTypeID;
            skill.MaxLevel = skill_C.MaxLevel;
            skill.Des = skill_C.Des;
            skill.Level_Plus = skill_C.Level_Plus;
            skill.GradeUp_Cost = skill_C.GradeUp_Cost;
            skill.GradeUP_Plus = skill_C.GradeUP_Plus;
        }
    }
    /// <summary>
    /// 科技
    /// </summary>
    [Serializable]
    public class Technology
    {
        public int ID;
        public int Add_Money_ID;
        public string Name=string.Empty;
        public string Des=string.Empty;
        public string CostRmb=string.Empty;
        public string Add_Plus=string.Empty;
        /// <summary>
        /// Checks CurMoney_3 against CostRmb and opens the Supply_CostRMB panel if the check fails.
        /// Otherwise it stores a copy in curPlayer.Technologys, charges CostRmb and credits
        /// Add_Plus to a currency chosen by Add_Money_ID.
        /// </summary>
        public void Send()
        {
            if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(),CostRmb))
            {
                //提示钻石不够
                CloseAndOpen.Instance.OpenInterFace("Supply_CostRMB", "UI Root");
                return;
            }
            // The copy is stored before Add_Plus is stripped of spaces, so the stored Add_Plus
            // keeps its original spacing.
            Technology Technology = new Technology();
            Technology.Copy(Technology, this);
            for (int i = 0; i < GameGlobal.curPlayer.Technologys.Count; i++)
                if (GameGlobal.curPlayer.Technologys[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.Technologys.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.Technologys.Add(Technology);
            GameGlobal.ChangeMoney_3("-" + CostRmb);
            Add_Plus = Add_Plus.Replace(" ", string.Empty);
            // IDs 1 to 3 credit CurMoney_1 and 11 to 13 credit CurMoney_2. Any other ID credits
            // nothing after the charge.
            switch (Add_Money_ID)
            {
                case 1:
                    GameGlobal.ChangeMoney_1(Add_Plus,false);
                    break;
                case 2:
                    GameGlobal.ChangeMoney_1(Add_Plus,false);
                    break;
                case 3:
                    GameGlobal.ChangeMoney_1(Add_Plus,false);
                    break;
                case 11:
                    GameGlobal.ChangeMoney_2(Add_Plus);
                    break;
                case 12:
                    GameGlobal.ChangeMoney_2(Add_Plus);
                    break;
                case 13:
                    GameGlobal.ChangeMoney_2(Add_Plus);
                    break;
            }
        }
        public void Copy(Technology Technology,Technology Technology_C)
        {
            Technology.ID = Technology_C.ID;
            Technology.Add_Money_ID = Technology_C.Add_Money_ID;
            Technology.Add_Plus = Technology_C.Add_Plus;
            Technology.Name = Technology_C.Name;
            Technology.Des = Technology_C.Des;
            Technology.CostRmb = Technology_C.CostRmb;
        }
    }
    /// <summary>
    /// 攻城
    /// </summary>
    [Serializable]
    public class AttackCity
    {
        public int ID;
        public float DamagePercent;
        public float ArmyDamagePlus;
        public float ArmyDamagePlusTime;
        public int TypeID;
        [HideInInspector]
        public string Attack=string.Empty;
        public int Level;
        public float DeltaTime;
        public int OpenCityID;
        public int MaxLevel;
        public double Level_Plus;
        public float TimeReduce;
        public string Name=string.Empty;
        public string Des=string.Empty;
        public string GradeUp_Cost=string.Empty;
        /// <summary>
        /// Raises Level, marks this ID unlocked and charges GradeUp_Cost from CurMoney_3. It then
        /// recomputes the effect for this ID, shortens DeltaTime and stores a copy in
        /// curPlayer.AttackCitys. It has no MaxLevel or balance check of its own.
        /// </summary>
        public void LevelUp()
        {
            #region
            Level++;
            // The unlock flag is written only once per ID.
            if (!GameGlobal.curPlayer.AttackCity_UnLocks.ContainsKey(ID))
                GameGlobal.curPlayer.AttackCity_UnLocks[ID] = true;
            if (TypeID == 0)//怪兽
                GameGlobal.ChangeMoney_3("-" + GradeUp_Cost);
            else//士兵
                GameGlobal.ChangeMoney_3("-" + GradeUp_Cost);
            switch (ID)
            {
                case 1:
                    // The bonus scales linearly with Level. With Level 3 and Level_Plus 0.5,
                    // Attack is HeroData.ArmyAttack * 1.5.
                    float plus=Convert.ToSingle(Level * Level_Plus);
                    Attack = GameGlobal.Num_Multiply(HeroData.Instance.ArmyAttack, plus);
                    GameGlobal.curPlayer.AttackCity_Attack_1 = Attack;
                    // The unlock cartoon plays only on the first purchase.
                    if(Level==1)
                        CartoonCtrl.Instance.Cartoon_UnLockAttackCity();
                    break;
                case 2:
                    // Like the other IDs, this is recomputed from Level rather than added to, so
                    // Level 4 with Level_Plus 0.05 gives 0.2.
                    DamagePercent = (float)(Level_Plus * Level);
                    GameGlobal.curPlayer.AttackCity_Attack_2_Percent = DamagePercent;
                    break;
                case 4:
                    ArmyDamagePlus = (float)(Level_Plus * Level);
                    GameGlobal.curPlayer.AttackCity_Attack_4_DamagePlus = ArmyDamagePlus;
                    break;
                case 5:
                    break;
                case 6:
                    break;
            }
            // Subtracts TimeReduce and truncates to one decimal: 2.0 - 0.15 = 1.85 becomes 18.5,
            // which floors to 18, giving 1.8.
            DeltaTime = Mathf.FloorToInt((DeltaTime - TimeReduce) * 10)/10f;
            // The copy is taken after all updates, so it stores the new Level, Attack and
            // DeltaTime.
            AttackCity attackCity = new AttackCity();
            attackCity.Copy(attackCity, this);
            for (int i = 0; i < GameGlobal.curPlayer.AttackCitys.Count; i++)
                if (GameGlobal.curPlayer.AttackCitys[i].ID == this.ID)
                {
                    GameGlobal.curPlayer.AttackCitys.RemoveAt(i);
                    break;
                }
            GameGlobal.curPlayer.AttackCitys.Add(attackCity);
            #endregion
        }
        public void Copy(AttackCity AttackCity, AttackCity AttackCity_C)
        {
            AttackCity.ID = AttackCity_C.ID;
            AttackCity.Attack = AttackCity_C.Attack;
            AttackCity.TypeID = AttackCity_C.TypeID;
            AttackCity.Name = AttackCity_C.Name;
            AttackCity.Des = AttackCity_C.Des;
            AttackCity.Level = AttackCity_C.Level;
            AttackCity.MaxLevel = AttackCity_C.MaxLevel;
            AttackCity.Level_Plus = AttackCity_C.Level_Plus;
            AttackCity.GradeUp_Cost = AttackCity_C.GradeUp_Cost;
            AttackCity.DeltaTime = AttackCity_C.DeltaTime;
            AttackCity.TimeReduce = AttackCity_C.TimeReduce;
        }
    }
    /// <summary>
    /// 英雄UI
    /// </summary>
    [Serializable]
    public class RoleUI
    {
        public int ID;
        public int HeroIndex;
        public float HeroPlus_Task;
        public float HeroPlus_MisAward;
        public float HeroPlus_Attack;
        public float HeroPlus_AtkSpeed;
        public bool Hero_Plus_we;
        public bool Hero_Plus_sd;
        public bool Hero_Plus_food;
        public int OpenCityID;
        public string Name=string.Empty;
        public string Des=string.Empty;
        public string Des_num=string.Empty;
        public string Cost=string.Empty;
        /// <summary>
        /// Switches the active hero. Hero 0 and heroes already bought switch for free; any other
        /// hero needs a CurMoney_2 check and is charged Cost once. The hero's bonuses are then
        /// written to the player as multipliers.
        /// </summary>
        public void Send()
        {
            // Picking the hero already active does nothing and charges nothing.
            if (GameGlobal.curPlayer.Hero_Anima_Index == HeroIndex)
                return;
            if (HeroIndex != 0 && GameGlobal.curPlayer.HeroBuyIndexes[HeroIndex] != 1)
            {
                if(!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(),Cost))
                    return;//提示未解锁
                GameGlobal.ChangeMoney_2("-" + Cost);
            }
            GameGlobal.curPlayer.Hero_Anima_Index = HeroIndex;
            // Marking the index as bought makes later switches back to this hero free.
            GameGlobal.curPlayer.HeroBuyIndexes[HeroIndex] = 1;
            GameGlobal.curPlayer.Hero_Plus_we = Hero_Plus_we;
            GameGlobal.curPlayer.Hero_Plus_sd = Hero_Plus_sd;
            GameGlobal.curPlayer.Hero_Plus_food = Hero_Plus_food;
            // Bonuses are stored as 1 plus the value, so 0.2 becomes a 1.2 multiplier, which
            // Task.AddMoney then applies.
            GameGlobal.curPlayer.HeroPlus_Task = 1 + HeroPlus_Task;
            GameGlobal.curPlayer.HeroPlus_MisAward = 1 + HeroPlus_MisAward;
            GameGlobal.curPlayer.HeroPlus_Attack = 1 + HeroPlus_Attack;
            GameGlobal.curPlayer.HeroPlus_AtkSpeed = 1 + HeroPlus_AtkSpeed;
            HeroCtrl.Instance.ChangeHeroAnima();
        }
    }

    /// <summary>
    /// 士兵信息
    /// </summary>
    [Serializable]
    public class SoldierData : ArmyData
    {
        public int id;
        public int level;
        [HideInInspector]
        public string PrefabName=string.Empty;
        public int hp;
        public int attack;
        public SoldierData()
        {
        }
        private void CountHP(int num)
        {
            HP = num;
        }
        private void CountAttackPower(int num)
        {
            Attack = num;
        }
        /// <summary>
        /// Assigns hp and attack to the inherited HP and Attack; Dead assigns their negatives.
        /// </summary>
        public void Survial()
        {
            CountHP(hp);
            CountAttackPower(attack);
        }
        public void Dead()
        {
            CountHP(-hp);
            CountAttackPower(-attack);
        }
    }

    public class UI_Refresh
    {
        private UI_Refresh() { }
        /// <summary>
        /// Static, shared map from panel name to pending redraw count. Skill level-ups set entries,
        /// and Refresh spends one per call.
        /// </summary>
        public static Dictionary<string, int> Messages = new Dictionary<string, int>();
        static UI_Refresh instance;
        public static UI_Refresh Instance
        {
            get
            {
                if (instance == null)
                    instance = new UI_Refresh();
                return instance;
            }
        }
        /// <summary>
        /// Unknown names and zero counts both return false.
        /// </summary>
        public bool CanRefresh(string btnname)
        {
            if (!Messages.ContainsKey(btnname))
                return false;
            return Messages[btnname] > 0;
        }
        /// <summary>
        /// Only "Task" does anything. It clamps CurBuyTask to MaxTaskID-3, writing the clamped
        /// value back to the player, and scrolls to row CurBuyTask-1. With MaxTaskID 20, CurBuyTask
        /// 19 and cellHeight 100, CurBuyTask becomes 17 and the offset 1600.
        /// </summary>
        public void ConstrainPanel(string btnname)
        {
            float bounds_y = 0;
            switch(btnname)
            {
                case "Task":
                    GameGlobal.curPlayer.CurBuyTask = Mathf.Min(GameGlobal.curPlayer.MaxTaskID - 3, GameGlobal.curPlayer.CurBuyTask);
                    bounds_y = GameCtrl.Instance.Detail_Task.GetComponent<UIGrid>().cellHeight * Mathf.Max(0, GameGlobal.curPlayer.CurBuyTask - 1);
                    GameCtrl.Instance.ConstrainPanel(GameCtrl.Instance.Supply_Task,bounds_y);
                    break;
                case "Quartermaster":break;
                case "Soldier":break;
            }
        }
        /// <summary>
        /// Calls the panel's redraw callback if one is set. It then spends one count and removes
        /// the key when the count reaches 0, so a count of 1 gives exactly one redraw.
        /// </summary>
        public void Refresh(string btnname)
        {
            if (!Messages.ContainsKey(btnname))
                return;
            if (!CanRefresh(btnname))
                return;
            switch (btnname)
            {
                case "Task":
                    if (GameGlobal.UpdateUI_TaskUI != null)
                        GameGlobal.UpdateUI_TaskUI();
                    break;
                case "Quartermaster":
                    if (GameGlobal.UpdateUI_QuartermasterUI != null)
                        GameGlobal.UpdateUI_QuartermasterUI();
                    break;
                case "AttackCity":
                    if (GameGlobal.UpdateUI_AttackCityUI != null)
                        GameGlobal.UpdateUI_AttackCityUI();
                    break;
                case "Soldier":
                    if (GameGlobal.UpdateUI_SoliderUI != null)
                        GameGlobal.UpdateUI_SoliderUI();
                    break;
                case "Skill":
                    if (GameGlobal.UpdateUI_SkillUI != null)
                        GameGlobal.UpdateUI_SkillUI();
                    break;
                case "Technology":
                    if (GameGlobal.UpdateUI_TechnologyUI != null)
                        GameGlobal.UpdateUI_TechnologyUI();
                    break;
            }
            Messages[btnname] -= 1;
            if (Messages[btnname] == 0)
                Messages.Remove(btnname);
        }
    }
    /// <summary>
    /// 泡泡
    /// </summary>
    public class Bubble
    {
        /// <summary>
        /// Static, so the limit and the live count are shared by every Bubble. Nothing in this
        /// class changes count, so the code that creates and removes bubbles must keep it current.
        /// </summary>
        private static int max_count=4;
        private static int count=0;
        private float exsits_time = 0.1f;
        private string content = string.Empty;
        private Bubble_Animation Bubble_Animation;
        public Bubble()
        {
            Bubble_Animation = new Bubble_Animation();
        }
        public float Exsits_time
        {
            get
            {
                return exsits_time;
            }
            set
            {
                exsits_time=value;
            }
        }
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
        public Bubble_Animation BubbleAnimation
        {
            get
            {
                return Bubble_Animation;
            }
        }
        public static int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        public static int Max_count
        {
            get
            {
                return max_count;
            }
            set
            {
                max_count=value;
            }
        }
        /// <summary>
        /// True while fewer than Max_count bubbles (4 by default) are counted.
        /// </summary>
        public static bool CanCreateNew()
        {
            return Count < Max_count;
        }
    }
    public class Bubble_Animation
    {
        public static float Py_Max = 360;
        public static float Py_Sw=280;
        /// <summary>
        /// Returns true only while py is under Py_Sw (280). The Py_Max (360) test never decides
        /// anything, because anything at 360 or above is already at 280 or above.
        /// </summary>
        public bool IsShow(float py)
        {
            if (py >= Py_Sw || py >= Py_Max)
                return false;
            return true;
        }
    }
    /// <summary>
    /// 音乐
    /// </summary>
    public abstract class Audio
    {
        private List<AudioSource> Audio_Sources = new List<AudioSource>();
        private AudioClip audio_clip;
        private AudioSource cur_AudioSource;
        public List<AudioSource> AudioResources
        {
            get
            {
                return Audio_Sources;
            }
            // Copies the given sources into the existing list rather than keeping the caller's
            // list, so later changes to the caller's list are not seen.
            set
            {
                Audio_Sources.Clear();
                Audio_Sources.AddRange(value);
            }
        }
        public AudioSource Cur_AudioSource
        {
            get
            {
                return cur_AudioSource;
            }
            set
            {
                cur_AudioSource = value;
            }
        }
        public AudioClip Audio_Clip
        {
            get
            {
                return audio_clip;
            }
            set
            {
                audio_clip=value;
            }
        }
        /// <summary>
        /// Each subclass plays Audio_Clip on its own fixed slot of AudioResources: menu 0, button
        /// 1, upgrade 2, walk 3, and hits from 4 onward.
        /// </summary>
        public abstract void Play();
    }
    public class Menu_Aduio:Audio
    {
        public override void Play()
        {
            // Needs at least one source. Every Play call resets playOnAwake and loop before
            // starting, whatever the source was set to before.
            Cur_AudioSource = AudioResources[0];
            Cur_AudioSource.clip = Audio_Clip;
            Cur_AudioSource.playOnAwake = false;
            Cur_AudioSource.loop = false;
            Cur_AudioSource.Play();
        }
    }
    public class Btn_Aduio:Audio
    {
        public override void Play()
        {
            // Needs at least two sources; slot 1 is used for button clicks.
            Cur_AudioSource = AudioResources[1];
            Cur_AudioSource.clip = Audio_Clip;
            Cur_AudioSource.playOnAwake = false;
            Cur_AudioSource.loop = false;
            Cur_AudioSource.Play();
        }
    }
    public class GradeUp_Aduio : Audio
    {
        public override void Play()
        {
            // Needs at least three sources; slot 2 is used for upgrades.
            Cur_AudioSource = AudioResources[2];
            Cur_AudioSource.clip = Audio_Clip;
            Cur_AudioSource.playOnAwake = false;
            Cur_AudioSource.loop = false;
            Cur_AudioSource.Play();
        }
    }
    /// <summary>
    /// Uses the first idle source from index 4 onward, so several hits can overlap. If none is
    /// idle, the last source is restarted.
    /// </summary>
    public class Beat_Aduio : Audio
    {
        public override void Play()
        {
            int index = 4;
            // With seven sources, slots 4 and 5 are checked. If both are busy, the loop stops at
            // 6, the last slot, which is used whether or not it is playing. With exactly five
            // sources, slot 4 is always used.
            for (; index < AudioResources.Count - 1 && AudioResources[index].isPlaying; index++);
            Cur_AudioSource = AudioResources[index];
            Cur_AudioSource.clip = Audio_Clip;
            Cur_AudioSource.playOnAwake = false;
            Cur_AudioSource.loop = false;
            Cur_AudioSource.Play();
        }
    }
    public class Walk_Aduio : Audio
    {
        public override void Play()
        {
            // Needs at least four sources; slot 3 is used for walking.
            Cur_AudioSource = AudioResources[3];
            Cur_AudioSource.clip = Audio_Clip;
            Cur_AudioSource.playOnAwake = false;
            Cur_AudioSource.loop = false;
            Cur_AudioSource.Play();
        }
    }
    public class AudioContext
    {
        private Audio audio;
        /// <summary>
        /// Builds the player for typeID, hands it the source list and loads its clip. Only typeID 0
        /// to 4 create a player; any other leaves audio null, and the next line then throws.
        /// </summary>
        public AudioContext(List<AudioSource> list,int typeID)
        {
            audio = CreateAudio(typeID);
            audio.AudioResources = list;
            // Uses the configured clip number for this type, raised to at least 1, and falls back
            // to 1 when typeID is outside the configured list. A stored 0 therefore loads clip 1.
            int clipIndex = (typeID >= 0 && typeID < GameCtrl.Instance.AudioClipIndexes.Count) ? Mathf.Max(1,GameCtrl.Instance.AudioClipIndexes[typeID]) : 1;
            // Builds the resource path as the type's path and name followed by the clip number.
            // Resources.Load gives null if nothing is found, and the "as" cast gives null if the
            // asset is not an AudioClip.
            audio.Audio_Clip = Resources.Load(GetAudioPath(typeID)+clipIndex) as AudioClip;
        }
        private Audio CreateAudio(int typeID)
        {
            Audio audio_C = null;
            switch (typeID)
            {
                case 0:
                    audio_C = new Menu_Aduio();
                    break;
                case 1:
                    audio_C = new Btn_Aduio();
                    break;
                case 2:
                    audio_C = new GradeUp_Aduio();
                    break;
                case 3:
                    audio_C = new Walk_Aduio();
                    break;
                case 4:
                    audio_C = new Beat_Aduio();
                    break;
            }
            return audio_C;
        }
        private string GetAudioPath(int typeID)
        {
            string strp = string.Empty;
            switch (typeID)
            {
                case 0:
                    strp = GameGlobal.AudioPath_Menu + GameGlobal.AudioName_Menu;
                    break;
                case 1:
                    strp = GameGlobal.AudioPath_Btn + GameGlobal.AudioName_Btn;
                    break;
                case 2:
                    strp = GameGlobal.AudioPath_GrUp + GameGlobal.AudioName_GrUp;
                    break;
                case 3:
                    strp = GameGlobal.AudioPath_Walk + GameGlobal.AudioName_Walk;
                    break;
                case 4:
                    strp = GameGlobal.AudioPath_Beat + GameGlobal.AudioName_Beat;
                    break;
            }
            return strp;
        }
        /// <summary>
        /// Playing again restarts on the same slot, except for hits, which look for an idle slot
        /// each time.
        /// </summary>
        public void PlayAudio()
        {
            audio.Play();
        }
    }
    /// <summary>
    /// 新手引导
    /// </summary>
    public class Guide
    {
        private static Guide instance;
        private int limitCityID;
        private int startLevel;
        private int endLevel;
        private string tips = string.Empty;
        private Vector3 pos = Vector3.zero;
        private ParticleSystem particle;
        private bool complete;
        private int count;
        private int curIndex;
        public Guide()
        { }
        public int LimitCityID
        {
            get
            {
                return limitCityID;
            }
            set
            {
                limitCityID=value;
            }
        }
        public int StartLevel
        {
            get
            {
                return startLevel;
            }
            set
            {
                startLevel = value;
            }
        }
        public int EndLevel
        {
            get
            {
                return endLevel;
            }
            set
            {
                endLevel = value;
            }
        }
        public string Tips
        {
            get
            {
                return tips;
            }
            set
            {
                tips = value;
            }
        }
        public bool Complete
        {
            get
            {
                return complete;
            }
            set
            {
                complete=value;
            }
        }
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        public int CurIndex
        {
            get
            {
                return curIndex;
            }
            set
            {
                curIndex=value;
            }
        }
        public Vector3 Pos
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }
        public ParticleSystem Particle
        {
            get
            {
                return particle;
            }
            set
            {
                particle=value;
            }
        }
        /// <summary>
        /// Lazily creates one shared Guide. The public constructor still allows separate instances.
        /// </summary>
        public static Guide Instance
        {
            get
            {
                if (instance == null)
                    instance = new Guide();
                return instance;
            }
        }
        /// <summary>
        /// Needs Particle to be assigned. The guide is marked complete as soon as its effect starts
        /// playing.
        /// </summary>
        public virtual void StartGuide()
        { 
            Particle.transform.localPosition=Pos;
            Particle.Play();
            Complete = true;
        }
        public bool CanGuide()
        {
            // Maps a city to its first level number: CityID 3 gives (3-1)*3+1 = 7, which must not
            // be less than StartLevel.
            int cityid = (GameGlobal.curPlayer.CityID - 1) * 3 + 1;
            if (cityid < StartLevel)
                return false;
            return true;
        }
        public bool CanGuide(int index)
        {
            // CurIndex is recorded even when index is out of range.
            CurIndex = index;
            // Only an index inside the player's Guides array whose flag is still 0 (not done) can
            // be guided.
            if (index < 0 || index > GameGlobal.curPlayer.Guides.Length - 1)
                return false;
            return GameGlobal.curPlayer.Guides[index] == 0;
        }
        /// <summary>
        /// 完成某个引导
        /// </summary>
        /// <param name="index">要完成的引导ID</param>
        public void CompleteGuide(int index)
        {
            // Guide 1 also stops the game's timer.
            if (index == 1)
                GameCtrl.Instance.CountTime = false;
            GameGlobal.curPlayer.Guides[index] = 1;
            GameCtrl.Instance.UnLockMenu();
            // Saves only when a "PlayerData" key already exists, so completing a guide before the
            // first save does not create one.
            if (!PlayerPrefs.HasKey("PlayerData"))
                return;
            GameGlobal.SetPrefs();
        }
    }
    /// <summary>
    /// 动画
    /// </summary>
    public class Cartoon
    {
        public List<string> Texs = new List<string>();
        public PlayCartoon PlayCartoon;
        /// <summary>
        /// Unsigned position in Texs. EndPlay advances it, and StartPlay can step it back.
        /// </summary>
        public uint index;
        public Cartoon()
        {
            PlayCartoon = new PlayCartoon();
        }
        /// <summary>
        /// 开始播放动画
        /// </summary>
        /// <param name="next">播放方向 true-》向前播放+1 false-》向后播放-1</param>
        /// <returns></returns>
        public string StartPlay(bool next)
        {
            // Returns the frame name at index, or an empty string when the player's cartoon count
            // is used up or index is past the list. Passing false first steps index back by one.
            if(!PlayCartoon.CanPlay())
                return string.Empty;
            // At index 0, stepping back wraps the unsigned index to its maximum, so no entry
            // matches and an empty string is returned.
            index=next? index:index-1;
            string name=string.Empty;
            for (int i = 0; i < Texs.Count;i++)
                if (i == index)
                {
                    name = Texs[i];
                    break;
                }
            return name;
        }
        /// <summary>
        /// On the last frame it counts one completed cartoon for the player instead of advancing,
        /// so index stays on that frame.
        /// </summary>
        public void EndPlay()
        {
            if (index == Texs.Count - 1)
                PlayCartoon.CompletePlay();
            else
                index += 1;
        }
        public bool CanPlay()
        {
            return index < Texs.Count;
        }
        /// <summary>
        /// Duplicate names are ignored, both in this list and in the player's saved CartoonNames.
        /// </summary>
        public void AddItem(string name)
        {
            if (Texs.Contains(name))
                return;
            Texs.Add(name);
            if (GameGlobal.curPlayer.CartoonNames.Contains(name))
                return;
            GameGlobal.curPlayer.CartoonNames.Add(name);
        }
        /// <summary>
        /// Also resets the player's completed cartoon count, so PlayCartoon.CanPlay is true again
        /// whenever MaxCartoonID is above 0.
        /// </summary>
        public void Clear()
        {
            Texs.Clear();
            index = 0;
            GameGlobal.curPlayer.CurCartoonID = 0;
        }
    }
    public class PlayCartoon
    {
        /// <summary>
        /// Plays are allowed while the player's completed count is below MaxCartoonID.
        /// </summary>
        public bool CanPlay()
        {
            return GameGlobal.curPlayer.CurCartoonID < GameGlobal.curPlayer.MaxCartoonID;
        }
        /// <summary>
        /// The count stops at MaxCartoonID.
        /// </summary>
        public void CompletePlay()
        {
            if (GameGlobal.curPlayer.CurCartoonID >= GameGlobal.curPlayer.MaxCartoonID)
                return;
            GameGlobal.curPlayer.CurCartoonID += 1;
        }
    }
    /// <summary>
    /// 补间动画
    /// </summary>
    [Serializable]
    public class Tween
    {
        public float DeltaTime;
        
        public Vector3 StartScale = Vector3.zero;
        public Vector3 TargetScale = Vector3.zero;
    }
    /// <summary>
    /// 补给
    /// </summary>
    [Serializable]
    public class CostRMB
    {
        public int ShopDefId;
        /// <summary>
        /// Maps ShopDefId to two amounts, builds the product label from coinNum and starts the
        /// purchase. Any ID outside 1 to 4 leaves both amounts at 0.
        /// </summary>
        public void AddMoney_3()
        {
            string tem = "颗红心";
            int jewelNum = 0;
            int coinNum = 0;
            switch (ShopDefId)
            {
                case 1:
                    jewelNum = 1;
                    coinNum = 10;
                    break;
                case 2:
                    jewelNum = 8;
                    coinNum = 100;
                    break;
                case 3:
                    jewelNum = 66;
                    coinNum = 1000;
                    break;
                case 4:
                    jewelNum = 233;
                    coinNum = 10000;
                    break;
            }
            // The label is the fixed prefix, then coinNum, then the suffix held in tem; ShopDefId
            // 2 puts 100 between them.
            tem = new StringBuilder().Append("购买").Append(coinNum ).Append(tem).ToString();
            // Needs a TestIAPPlugin in the scene. It receives the label, the shop ID and jewelNum
            // (8 for ShopDefId 2).
            UnityEngine.Object.FindObjectOfType<TestIAPPlugin>().payForProduct(tem, ShopDefId, jewelNum);
        }
    }
}
