/*
 * Runs one row of a quartermaster panel built on NGUI. A row is either a supply row (TypeID -1,
 * negative ID) that buys weapon, armor or food endurance, or an upgrade row that levels up one
 * Config.Quartermaster entry. Start subscribes to GameGlobal money and refresh events, wires
 * clicks, fills the labels through UpdateUI and sets the button through Event_Mc, and OnDestroy
 * removes the same handlers. A click goes to TriggerOption; if the row is affordable and below max
 * level it sets IsTriggeredOptn, whose setter levels up and rewrites the labels. Rows with TypeID
 * 3 or more stay locked until a player food level reaches 30, which Update polls.
 */
using UnityEngine;

public class SubUI_Quartermaster : MonoBehaviour
{
    public OptionType CurType;
    bool mIsTriOptn;
    bool m_changeIcn;


    [HideInInspector]
    public float cd = 0f;
    /// <summary>
    /// Row data. TypeID -1 marks a supply row whose ID -1, -2 or -3 picks weapon, armor or food.
    /// For the labels, TypeID 0 uses the attack formula, 1 the survival formula, and 2 or more the
    /// percent formula.
    /// </summary>
    public Config.Quartermaster Quartermaster = new Config.Quartermaster();

    public UILabel Name;
    public UILabel Tips;
    public UILabel Level;
    public UILabel Cost;
    public UILabel Level_Plus;
    public UILabel Level_Step;
    public GameObject TriggerOptnBtn;

    public GameObject Icn;
    public UISprite Icon;
    public GameObject Bar_Active;

    /// <summary>
    /// Drive a pulse on the Level label: En grows it to 1.5 scale, then De shrinks it back to 1.
    /// IsTriggeredOptn starts it.
    /// </summary>
    bool TweenScale_En;
    bool TweenScale_De;

    void Start()
    {
        // Supply rows and maxed rows never listen to Mc_1. OnDestroy still removes the handler,
        // and C# ignores removing a delegate that was never added.
        if (Quartermaster.TypeID != -1 && Quartermaster.Level != Quartermaster.MaxLevel)
        {
            GameGlobal.Mc_1 += Event_Mc;
        }
        GameGlobal.Ec += Event_Mc;
        GameGlobal.UpdateUI_QuartermasterUI += UpdateMoneyCost;
        // The button and the icon both route to TriggerOption, so locking a row needs both
        // colliders off, as UpdateUI does.
        UIEventListener.Get(TriggerOptnBtn).onClick = TriggerOption;
        UIEventListener.Get(Icon.gameObject).onClick = TriggerOption;
        // UpdateUI runs first, so Event_Mc compares money against the cost it has just loaded.
        UpdateUI();
        Event_Mc();
    }

    void Update()
    {
        if (TweenScale_En)
        {
            // MoveTowards(0, 0.5, dt*7) equals min(dt*7, 0.5). At 60 fps that is about 0.117 per
            // frame, so growing from 1 to 1.5 takes about five frames, and the frame that reaches
            // 1.5 also starts the shrink below.
            if (Level.transform.localScale.x < 1.5f)
            {
                Level.transform.localScale += Vector3.one * Mathf.MoveTowards(0f, 0.5f, Time.deltaTime * 7);
            }
            else 
            {
                TweenScale_De = true;
            }
        }
        if (TweenScale_De)
        {
            // Shrinks by min(dt*10, 0.5), about 0.167 per frame at 60 fps. It clears the grow flag
            // so the two phases never run together, then snaps to exactly 1.
            Level.transform.localScale -= Vector3.one * Mathf.MoveTowards(0f, 0.5f, Time.deltaTime * 10);
            TweenScale_En = false;
            if (Level.transform.localScale.x <= 1f)
            {
                Level.transform.localScale = new Vector3(1f, 1f, 1f);
                TweenScale_De = false;
            }
        }
        // Food-gated rows are marked unlocked only by the food check below.
        if (Quartermaster.TypeID != -1 && Quartermaster.TypeID < 3 && Quartermaster.Level >= 1 && !IsChangeIcn)
        {
            // Types 0 to 2 unlock as soon as they have a level; the setter restores full alpha,
            // refreshes the button and shows Bar_Active.
            IsChangeIcn = true;
        }
        if (Quartermaster.TypeID >= 3)
        {
            // Food levels are indexed from TypeID 3, so TypeID 3 reads CurFoodLevels[0]. Below 30
            // the icon is dimmed to 0.4 every frame and nothing else runs.
            if (GameGlobal.curPlayer.CurFoodLevels[Quartermaster.TypeID - 3] < 30)
            {
                Icon.alpha = 0.4f;
                return;
            }
            if (IsChangeIcn)
            {
                return;
            }
            // Unlocks once: after IsChangeIcn is set, later frames return early. The icon takes
            // clicks again, and the button's collider is only enabled if it was off.
            IsChangeIcn = true;
            Icon.GetComponent<BoxCollider>().enabled = true;
            if (TriggerOptnBtn.GetComponent<BoxCollider>().enabled)
            {
                return;
            }
            TriggerOptnBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Only supply rows change here: their ID picks the ResourceCtrl price, which is stored in
    /// GradeUp_Cost_G and shown without the discount. Any other negative ID stores an empty string.
    /// Upgrade rows return at once, so every row may call this.
    /// </summary>
    public void UpdateSupplyCost()
    {
        if (Quartermaster.TypeID != -1)
        {
            return;
        }
        string cost = string.Empty;
        switch (Quartermaster.ID)
        {
            case -1: cost = ResourceCtrl.Instance.SupplyCost_Weapon(); break;
            case -2: cost = ResourceCtrl.Instance.SupplyCost_Armor(); break;
            case -3: cost = ResourceCtrl.Instance.SupplyCost_Food(); break; 
        }
        Quartermaster.GradeUp_Cost_G = cost;
        Cost.text = cost;
    }

    /// <summary>
    /// Shows or hides the button by affordability, changing it only when its state differs. Maxed
    /// rows return so the button LevelMax forces visible stays visible. Supply rows hide it when
    /// CanSupply fails and otherwise compare against the fresh supply price. Locked food rows leave
    /// it untouched.
    /// </summary>
    public void Event_Mc() 
    {
        if (Quartermaster.Level == Quartermaster.MaxLevel)
        {
            return;
        }
        string needmoney = string.Empty;
        if (Quartermaster.TypeID == -1)
        {
            if (!Quartermaster.CanSupply())
            {
                TriggerOptnBtn.SetActive(false);
                return;
            }
            UpdateSupplyCost();
            needmoney = Quartermaster.GradeUp_Cost_G;         
        }
        else 
        {
            if (Quartermaster.TypeID >= 3 && !IsChangeIcn)
            { 
                return;
            }
            // Upgrade prices carry the player's reduction: cost "200" with GradeUp_Cost_Reduce
            // 0.25 gives Num_Multiply("200", 0.75). TriggerOption uses the same formula.
            needmoney = GameGlobal.Num_Multiply(Quartermaster.GradeUp_Cost_G, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
        }
        if (!TriggerOptnBtn.activeInHierarchy && GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            TriggerOptnBtn.SetActive(true);
        }
        else if (TriggerOptnBtn.activeInHierarchy && !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            TriggerOptnBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Reloads the row. Supply rows only get their price. Upgrade rows take their saved entry, then
    /// fill the name, tips, level and discounted next-level cost, plus Level_Step (the gain from
    /// the next level) and Level_Plus (the current total).
    /// </summary>
    public void UpdateUI()
    {
        UpdateSupplyCost();
        if (Quartermaster.ID < 0)
        {
            return;
        }
        // Food rows at or below 30 are locked here: clearing the flag hides Bar_Active, and both
        // click colliders stay off until Update sees the level reach 30.
        if (Quartermaster.TypeID > 2 && GameGlobal.curPlayer.CurFoodLevels[Quartermaster.TypeID - 3] <= 30)
        {
            IsChangeIcn = false;
            TriggerOptnBtn.GetComponent<BoxCollider>().enabled = false;
            Icon.GetComponent<BoxCollider>().enabled = false;
        }
        // Quartermaster.Copy receives this row and the first saved entry with the same ID; with no
        // match the row keeps its current data.
        for (int i = 0; i < GameGlobal.curPlayer.Quartermasters.Count; i++)
        {
            if (GameGlobal.curPlayer.Quartermasters[i].ID == Quartermaster.ID)
            {
                Quartermaster.Copy(Quartermaster, GameGlobal.curPlayer.Quartermasters[i]);
                break;
            }
        }
        cd = Quartermaster.CD;
        Name.text = "升级" + Quartermaster.Name;
        Tips.text = Quartermaster.Tips;
        // [00ff00] is an NGUI color tag, so the max level shows in green, e.g. "Lv.3/" followed by
        // a green "10".
        Level.text = "Lv." + Quartermaster.Level.ToString() + "/[00ff00]" + Quartermaster.MaxLevel.ToString();
        LevelMax();
        // At max level there is normally no Level+1 entry, so LevelMax's labels stay. A TypeID
        // beyond the table's list also stops here.
        if (!QuartarmasterParser.Infos.ContainsKey(Quartermaster.Level + 1))
        {
            return;
        }
        QuartarmasterDef cur1 = QuartarmasterParser.Infos[Quartermaster.Level + 1];
        if (Quartermaster.TypeID >= cur1.QuartarmasterList.Count)
        {
            return;
        }
        QuartarmasterInfo cur = cur1.QuartarmasterList[Quartermaster.TypeID];
        // A suffix of "0" (spaces ignored) means a plain integer, truncated, so 1500.7 gives
        // "1500". Any other suffix keeps one decimal, so 12.34 gives "12.3" followed by the
        // suffix.
        Quartermaster.GradeUp_Cost_G = cur.GradeUpCost_Str.Replace(" ", string.Empty) == "0" ? ((int)cur.GradeUpCost).ToString() : cur.GradeUpCost.ToString("0.0") + cur.GradeUpCost_Str;
        Cost.text = GameGlobal.Num_Multiply(Quartermaster.GradeUp_Cost_G, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
        string atk1 = cur.Attack_Star.Replace(" ", string.Empty) == "0" ? cur.Attack.ToString() : cur.Attack.ToString() + cur.Attack_Star.Replace(" ", string.Empty);
        float atkpc1 = cur.AttackPercentPlus;
        float surivalrate_1 = cur.SurivalRate;
        // An empty Attack becomes "0", so the subtraction below gets "-0" rather than a bare "-".
        Quartermaster.Attack = Quartermaster.Attack == string.Empty ? "0" : Quartermaster.Attack;
        // The step depends on TypeID. For 1 it subtracts survival values (25 - 20 shows "5"). For
        // 2 and up it subtracts fractions ((0.15 - 0.10) * 100 shows "5%"). For 0 it adds the
        // negated current attack to the next attack through MoneyTool_Add.
        string tolplus = Quartermaster.TypeID > 0 ? Quartermaster.TypeID == 1 ? (surivalrate_1 - Quartermaster.SurivalNum).ToString("f0") : ((atkpc1 - Quartermaster.AttackPercentPlus) * 100).ToString("f0") + "%": GameGlobal.CorrectForm(GameGlobal.MoneyTool_Add(atk1, "-" + Quartermaster.Attack).GetMoney());
        Level_Step.text = "+[FFD700]" + tolplus;
        if (Quartermaster.Level == 1)
        {
            cur1 = QuartarmasterParser.Infos[1];
            cur = cur1.QuartarmasterList[Quartermaster.TypeID];
            // At level 1 the total is rebuilt from the level-1 table. The attack form strips
            // spaces and every '0' character from the suffix, so a "0" suffix leaves just the
            // one-decimal number.
            Quartermaster.Level_AtPlus = Quartermaster.TypeID > 0 ? Quartermaster.TypeID == 1 ? cur.SurivalRate.ToString() : cur.AttackPercentPlus.ToString() : cur.Attack.ToString("f1") + cur.Attack_Star.Replace(" ", string.Empty).Replace("0", string.Empty);
        }
        // TypeID 0 and 1 show the stored text as is; other types read it as a fraction, so "0.25"
        // shows "25%".
        tolplus = Quartermaster.TypeID <= 1 ? Quartermaster.Level_AtPlus : (System.Convert.ToSingle(Quartermaster.Level_AtPlus) * 100).ToString("f0") + "%";
        Level_Plus.text = "+[FFD700]" + tolplus;
    }

    /// <summary>
    /// Handles UpdateUI_QuartermasterUI. It refreshes the supply price before Event_Mc so the
    /// affordability test uses the new price.
    /// </summary>
    public void UpdateMoneyCost()
    {
        UpdateSupplyCost();
        Event_Mc();
    }

    /// <summary>
    /// Supply rows return after the sound. Upgrade rows continue only if the discounted price
    /// passes NumCompareTo and the level is below max, then level up through IsTriggeredOptn.
    /// </summary>
    public void TriggerOption(GameObject btn) 
    {
		GameCtrl.Instance.PlayAudio(1);
        if (Quartermaster.TypeID == -1)
        {
            return;
        }
        string needmoney = GameGlobal.Num_Multiply(Quartermaster.GradeUp_Cost_G, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
        if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            return;
        }
        if (Quartermaster.Level >= Quartermaster.MaxLevel)
        {
            return;
        }
        IsTriggeredOptn = true;
    }

    /// <summary>
    /// Buys 10 weapon endurance at the supply price. The guide step is offered before any check, so
    /// it runs even when the purchase is refused. Purchases stop once weapon endurance reaches 100;
    /// armor and food below stop at 1000.
    /// </summary>
    public void Supply_Weapon()
    {
        string needmoney = "-" + Quartermaster.GradeUp_Cost_G;       
        GuideCtrl.Instance.CanCompleteGuide("TriOptionBtn", 2);
        if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            return;
        }
        if (GameGlobal.curPlayer.CurWeaponEdr >= 100f)
        {
            return;
        }
        // Passes ChangeMoney_1 the same negated price string that was compared above.
        GameGlobal.ChangeMoney_1(needmoney, true);
        ResourceCtrl.Instance.WeaponEnduring(10f);
    }

    public void Supply_Armor()
    {
        string needmoney = "-" + Quartermaster.GradeUp_Cost_G;
        GuideCtrl.Instance.CanCompleteGuide("TriOptionBtn", 3);
        if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            return;
        }
        if (GameGlobal.curPlayer.CurArmorEdr >= 1000f)
        {
            return;
        }
        GameGlobal.ChangeMoney_1(needmoney, true);
        ResourceCtrl.Instance.ArmorEnduring(10f);
    }

    public void Supply_Food()
    {
        string needmoney = "-" + Quartermaster.GradeUp_Cost_G;
        GuideCtrl.Instance.CanCompleteGuide("TriOptionBtn", 4);
        if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_1.GetMoney(), needmoney, true))
        {
            return;
        }
        if (GameGlobal.curPlayer.CurFoodEdr >= 1000f)
        {
            return;
        }
        GameGlobal.ChangeMoney_1(needmoney, true);
        ResourceCtrl.Instance.FoodEnduring(10f);
    }

    /// <summary>
    /// Guide hook for supply rows; together with the armor and food hooks it uses steps 2, 3 and 4
    /// with the button currently being guided. Upgrade rows return.
    /// </summary>
    public void TriggerBtn_Guide_Weapon()
    {
        if (Quartermaster.TypeID != -1)
        {
            return;
        }
        GuideCtrl.Instance.CanCompleteGuide(GuideCtrl.Instance.GuidingBtnName, 2);
    }

    public void TriggerBtn_Guide_Armor()
    {
        if (Quartermaster.TypeID != -1)
        {
            return;
        }
        GuideCtrl.Instance.CanCompleteGuide(GuideCtrl.Instance.GuidingBtnName, 3);
    }

    public void TriggerBtn_Guide_Food()
    {
        if (Quartermaster.TypeID != -1)
        {
            return;
        }
        GuideCtrl.Instance.CanCompleteGuide(GuideCtrl.Instance.GuidingBtnName, 4);
    }

    public void TriggerBtn_Guide_Normal()
    {
        if (Quartermaster.TypeID == -1)
        {
            return;
        }
        // Step TypeID + 2 maps TypeID 0, 1 and 2 to steps 2, 3 and 4, the same numbers the supply
        // hooks use, but keyed by this row's button name.
        GuideCtrl.Instance.CanCompleteGuide(TriggerOptnBtn.name, Quartermaster.TypeID + 2);
    }

    /// <summary>
    /// Puts a maxed row in its final state: the cost reads "Max", the step is cleared, Icn hides
    /// and the button is forced visible, which Event_Mc then leaves alone.
    /// </summary>
    void LevelMax()
    {
        if (Quartermaster.Level != Quartermaster.MaxLevel)
        {
            return;
        }
        Cost.text = "Max";
        Level_Step.text = string.Empty;
        Icn.SetActive(false);
        string tolplus = Quartermaster.TypeID <= 1 ? Quartermaster.Level_AtPlus : (System.Convert.ToSingle(Quartermaster.Level_AtPlus) * 100).ToString("f0") + "%";
        Level_Plus.text = "+[FFD700]" + tolplus;
        if (!TriggerOptnBtn.activeInHierarchy)
        {
            TriggerOptnBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Unlock flag. Setting it true restores icon alpha and calls Event_Mc after the field is set,
    /// so the food-row check there already passes. Bar_Active always follows the value.
    /// </summary>
    public bool IsChangeIcn
    {
        get { return m_changeIcn; }
        set
        {
            m_changeIcn = value;
            if (value)
            {
                Icon.alpha = 1f;
                Event_Mc();
            }
            Bar_Active.SetActive(value);
        }
    }

    /// <summary>
    /// Setting true performs one level-up and refreshes the row. The early returns skip the final
    /// assignment, so the backing field changes only when value is false or the next level exists.
    /// </summary>
    public bool IsTriggeredOptn
    {
        get { return mIsTriOptn; }
        set
        {
            if (value)
            {
                Quartermaster.LevelUp();
				if (Config.Guide.Instance.CanGuide(2))
				{	
					// While guide 2 can run, it is completed once a row passes level 1 outside the
					// quartermaster guide type; this row's step TypeID + 2 is offered either way.
					if (GameGlobal.curPlayer.Guide_Type != GuideType.Quarmaster && Quartermaster.Level > 1)
					{
						Config.Guide.Instance.CompleteGuide(2);
					}
					GuideCtrl.Instance.CanCompleteGuide(TriggerOptnBtn.name, Quartermaster.TypeID + 2);
				}
                // Calls the ResourceCtrl endurance method with 0: TypeID 0 calls the weapon
                // method, 1 the armor method, and every other value, food rows included, the food
                // method.
                switch (Quartermaster.TypeID)
                {
                    case 0:                                                
                        ResourceCtrl.Instance.WeaponEnduring(0f);
                        break;
                    case 1:
                        ResourceCtrl.Instance.ArmorEnduring(0f);
                        break;
                    default:
                        ResourceCtrl.Instance.FoodEnduring(0f);
                        break;
                }
                Level.text = "Lv." + Quartermaster.Level.ToString() + "/[00ff00]" + Quartermaster.MaxLevel.ToString();
                // Restarts the pulse from its grow phase even if a shrink was running.
                TweenScale_En = true;
                TweenScale_De = false;
                LevelMax();
                if (!QuartarmasterParser.Infos.ContainsKey(Quartermaster.Level + 1))
                {
                    return;
                }
                QuartarmasterDef cur1 = QuartarmasterParser.Infos[Quartermaster.Level + 1];
                if (Quartermaster.TypeID >= cur1.QuartarmasterList.Count)
                {
                    return;
                }
                QuartarmasterInfo cur = cur1.QuartarmasterList[Quartermaster.TypeID];
                Quartermaster.GradeUp_Cost_G = cur.GradeUpCost_Str.Replace(" ", string.Empty) == "0" ? ((int)cur.GradeUpCost).ToString() : cur.GradeUpCost.ToString("0.0") + cur.GradeUpCost_Str;
                string atk1 = cur.Attack_Star.Replace(" ", string.Empty) == "0" ? cur.Attack.ToString() : cur.Attack.ToString() + cur.Attack_Star.Replace(" ", string.Empty);
                float atkpc1 = cur.AttackPercentPlus;
                float surivalrate_1 = cur.SurivalRate;
                Cost.text = GameGlobal.Num_Multiply(Quartermaster.GradeUp_Cost_G, 1 - GameGlobal.curPlayer.GradeUp_Cost_Reduce);
                string tolplus = Quartermaster.TypeID <= 1 ? Quartermaster.Level_AtPlus : (System.Convert.ToSingle(Quartermaster.Level_AtPlus) * 100).ToString("f0") + "%";
                Level_Plus.text = "+[FFD700]" + tolplus;
                // The step formula from UpdateUI, with its branch chosen by TypeID.
                tolplus = Quartermaster.TypeID > 0 ? Quartermaster.TypeID == 1 ? (surivalrate_1 - Quartermaster.SurivalNum).ToString("f0") : ((atkpc1 - Quartermaster.AttackPercentPlus) * 100).ToString("f0") + "%" : GameGlobal.CorrectForm(GameGlobal.MoneyTool_Add(atk1, "-" + Quartermaster.Attack).GetMoney());
                Level_Step.text = "+[FFD700]" + tolplus;
                // Checks the new, higher price so the button hides if the player can no longer
                // pay.
                Event_Mc();
            }
            mIsTriOptn = value;
        }
    }

    /// <summary>
    /// Removes all three handlers added in Start; otherwise the static GameGlobal events would
    /// still hold this destroyed row.
    /// </summary>
    public void OnDestroy()
    {
        GameGlobal.Ec -= Event_Mc;
        GameGlobal.Mc_1 -= Event_Mc;
        GameGlobal.UpdateUI_QuartermasterUI -= UpdateMoneyCost;
    }
}
