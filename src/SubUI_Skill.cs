/*
 * Runs one skill row: it shows level, price and bonus labels, toggles the upgrade button by the
 * second currency, and levels the skill up on click. Start subscribes Event_Mc to GameGlobal.Mc_2
 * and UpdateUI_SkillUI, then fills the labels through UpdateUI. Skill type 0 does not level up
 * directly: its first click opens a confirmation panel whose confirm button calls back into
 * TriggerOption. Rows with ID 1 or 2 show a countdown in a RestTime child, updated in Update.
 */
using UnityEngine;

public class SubUI_Skill : MonoBehaviour
{
    public OptionType CurType;
    bool mIsTriOptn;
    bool m_changeIcn;

    public UILabel Name;
    public UILabel Tips;
    /// <summary>
    /// Only UpdateUI assigns this, for IDs 1 and 2. Update tests it with Unity's object check, so
    /// other rows skip the countdown.
    /// </summary>
    UILabel RestTime;
    public UILabel Des;
    public UILabel Level;
    public UILabel Cost;
    public UILabel Level_Plus;

    public GameObject Icn;
    public GameObject Bar_Active;
    public GameObject TriggerOptnBtn;
    bool TweenScale_En;
    bool TweenScale_De;

    public Config.Skill Skill = new Config.Skill();

    void Start()
    {
        GameGlobal.Mc_2 += Event_Mc;
        GameGlobal.UpdateUI_SkillUI += Event_Mc;
        UIEventListener.Get(TriggerOptnBtn).onClick = TriggerOption;
        UpdateUI();
        Event_Mc();
    }

    void Update()
    {
        if (Skill.SkillTypeID != 0)
        {
            if (Skill.Level >= 1 && !IsChangeIcn)
            {
                IsChangeIcn = true;
            }
            if (RestTime)
            {
                // Type 12 shows the auto-supply time with "h" and type 11 the support-attack time
                // with "M". When the feature is off the label is cleared once, not rewritten every
                // frame.
                if (Skill.SkillTypeID == 12)
                {
                    if (GameGlobal.curPlayer.AutoSupply)
                    {
                        RestTime.text = GameGlobal.ShowRestTime(HeroCtrl.Instance.RestTimeAutoSly, 1) + "h";
                    }
                    else if (RestTime.text != string.Empty)
                    {
                        RestTime.text = string.Empty;
                    }
                }
                else if(Skill.SkillTypeID == 11)
                {
                    if (GameGlobal.curPlayer.SupportAttack)
                    {
                        RestTime.text = GameGlobal.ShowRestTime(HeroCtrl.Instance.PlusTime, 2) + "M";
                    }
                    else if (RestTime.text != string.Empty)
                    {
                        RestTime.text = string.Empty;
                    }
                }
            }
        }
        // Same pulse as the quartermaster rows: grow to 1.5 scale, then shrink and snap to 1.
        if (TweenScale_En)
        {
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
            Level.transform.localScale -= Vector3.one * Mathf.MoveTowards(0f, 0.5f, Time.deltaTime * 10);
            TweenScale_En = false;
            if (Level.transform.localScale.x <= 1f)
            {
                Level.transform.localScale = new Vector3(1f, 1f, 1f);
                TweenScale_De = false;
            }
        }
    }

    /// <summary>
    /// Compares CurMoney_2 with GradeUp_Cost, which carries no discount. Maxed rows return so the
    /// button LevelMax made visible stays visible.
    /// </summary>
    public void Event_Mc()
    {
        if (Skill.Level == Skill.MaxLevel)
        {
            return;
        }
        if (!TriggerOptnBtn.activeInHierarchy && GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(), Skill.GradeUp_Cost, true))
        {
            TriggerOptnBtn.SetActive(true);
        }
        else if (TriggerOptnBtn.activeInHierarchy && !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(), Skill.GradeUp_Cost, true))
        {
            TriggerOptnBtn.SetActive(false);
        }
    }

    public void UpdateUI()
    {
        if (Skill.ID == -1)
        {
            return;
        }
        Cost.text = GameGlobal.CorrectForm(Skill.GradeUp_Cost);
        // IDs 1 and 2 stop after the table price and their countdown label, so their saved entry
        // and other labels are not loaded here.
        if (Skill.ID == 1)
        {
            RestTime = transform.FindChild("RestTime").GetComponent<UILabel>();
            return;
        }
        if (Skill.ID == 2)
        {
            RestTime = transform.FindChild("RestTime").GetComponent<UILabel>();
            return;
        }
        for (int i = 0; i < GameGlobal.curPlayer.Skills.Count; i++)
        {
            if (GameGlobal.curPlayer.Skills[i].ID == Skill.ID)
            {
                Skill.Copy(Skill, GameGlobal.curPlayer.Skills[i]);
                break;
            }
        }
        // The saved price, once copied, replaces the table's.
        Cost.text = GameGlobal.CorrectForm(Skill.GradeUp_Cost);
        // Type 15 is named in [FFD700] gold and the rest in [00FFDD]. Tips shows the bonus at the
        // next level: Level 3 with GradeUP_Plus 0.05 gives round(4 * 0.05 * 100) = 20%, while
        // Level_Plus shows the 5% step.
        Name.text = Skill.SkillTypeID != 15 ? "[00FFDD]" + Skill.Name : "[FFD700]" +  Skill.Name;
        Level.text = "Lv." + Skill.Level.ToString();
        Tips.text = "+[FFD700]" + Mathf.RoundToInt((Skill.Level + 1) * Skill.GradeUP_Plus * 100).ToString() + "%";
        Des.text = Skill.Des;
        Level_Plus.text = "+[FFD700]" + Mathf.RoundToInt(Skill.GradeUP_Plus * 100).ToString() + "%";
        LevelMax();
    }

    void TriggerOption(GameObject btn)
    {
		GameCtrl.Instance.PlayAudio(1);
        // Maxed skills ignore clicks, but type 0 is never stopped here.
        if (Skill.SkillTypeID != 0 && Skill.Level >= Skill.MaxLevel)
        {
            return;
        }
        if (Skill.SkillTypeID == 0)
        {
            // A second call while the panel is open, such as from its BtnConfirm, levels up
            // directly without going through IsTriggeredOptn or Event_Mc.
            if (GameObject.Find("Supply_SkillReBorn") != null)
            {
                Skill.LevelUp();
                return;
            }
            GameGlobal.OpenInterFace("Supply_SkillReBorn", GameObject.Find("UI Root").transform);
            UILabel Award_Current = GameObject.Find("Supply_SkillReBorn").transform.FindChild("Anchor").FindChild("Award_Current").GetComponent<UILabel>();
            Award_Current.text = "[ffebad]" + GameGlobal.CorrectForm(GameGlobal.ReBornAward()) + "[-]";
            // Puts the panel's icon 18 units past the printed width of the award text.
            GameObject.Find("Supply_SkillReBorn").transform.FindChild("Anchor").FindChild("Award_Current").FindChild("icn").localPosition = new Vector3(Award_Current.printedSize.x + 18, 0, 0);
            GameObject btn1 = GameObject.Find("BtnConfirm");
            UIEventListener.Get(btn1).onClick = TriggerOption;
            // Below CityID 100 the confirm button is hidden, so the level-up cannot be confirmed
            // from the panel.
            if (GameGlobal.curPlayer.CityID < 100)
            {
                btn1.SetActive(false);
            }
            return;
        }
        IsTriggeredOptn = true;
    }

    /// <summary>
    /// Final state for a maxed skill: "Max" price, no step label, Icn hidden and the button forced
    /// visible.
    /// </summary>
    void LevelMax()
    {
        if (Skill.Level != Skill.MaxLevel)
        {
            return;
        }
        Cost.text = "Max";
        Level_Plus.text = string.Empty;
        Icn.SetActive(false);
        if (!TriggerOptnBtn.activeInHierarchy)
        {
            TriggerOptnBtn.SetActive(true);
        }
    }

    public bool IsChangeIcn
    {
        get { return m_changeIcn; }
        set
        {
            m_changeIcn = value;
            Bar_Active.SetActive(value);
        }
    }

    /// <summary>
    /// Setting true levels up and refreshes the button. Type 0 and IDs 1 and 2 return before the
    /// labels and pulse, which also skips the final field assignment.
    /// </summary>
    public bool IsTriggeredOptn
    {
        get { return mIsTriOptn; }
        set
        {
            if (value)
            {
                Skill.LevelUp();
                Event_Mc();
                if (Skill.SkillTypeID == 0 || Skill.ID == 1 || Skill.ID == 2)
                {
                    return;
                }
                TweenScale_En = true;
                TweenScale_De = false;
                Level.text = "Lv." + Skill.Level.ToString();
                Cost.text = GameGlobal.CorrectForm(Skill.GradeUp_Cost);
                Level_Plus.text = "+[FFD700]" + Mathf.RoundToInt(Skill.GradeUP_Plus * 100).ToString() + "%";
                Des.text = Skill.Des;
                // Here the tip reads Skill.Level_Plus, while UpdateUI computes it from the level
                // and GradeUP_Plus.
                Tips.text = "+[FFD700]" + Mathf.RoundToInt(Skill.Level_Plus * 100).ToString() + "%";
                LevelMax();
            }
            mIsTriOptn = value;
        }
    }
}
