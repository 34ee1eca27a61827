/*
 * Panel for one technology upgrade. Start subscribes Event_Mc to two GameGlobal events, fills the
 * labels from the player's matching technology, then checks affordability. Event_Mc shows
 * Bar_Active through IsChangeIcn whenever the player's third currency covers the cost. Clicking
 * TriggerOptnBtn plays the button sound, then either opens the Supply_CostRMB interface when no
 * technology is set or sends the upgrade through IsTriggeredOptn, which refreshes the cost labels.
 * An ID of -1 marks the panel as having no technology, and every path checks it first.
 */
using UnityEngine;
using static Config;

public class SubUI_Technology :MonoBehaviour
{
    public OptionType CurType;
    public UILabel Name, Tips, Des, Level, Cost, Level_Plus;
    public GameObject Bar_Active;
    private bool m_changeIcn;
    private bool mIsTriOptn = false;
    public GameObject TriggerOptnBtn;
    /// <summary>
    /// The Technology type is named without Config because of the using static Config directive; an
    /// ID of -1 means no technology is assigned.
    /// </summary>
    public Config.Technology Technology = new Technology();
		
	void Start ()
    {
        // Both events run Event_Mc, so affordability is checked again when the money changes and
        // when the technology UI is refreshed.
        GameGlobal.Mc_3 += new GameGlobal.MoneyChange_3(Event_Mc);
        GameGlobal.UpdateUI_TechnologyUI += new GameGlobal.UpdateUI_Technology(Event_Mc);
        UIEventListener.Get(TriggerOptnBtn).onClick = TriggerOption;
        // UpdateUI runs first, so Event_Mc compares the money against the cost copied from the
        // player's data.
        UpdateUI();
        Event_Mc();
	}

    void OnDestroy()
    {
        // The handlers are removed here because the GameGlobal events would otherwise keep calling
        // Event_Mc on this destroyed panel.
        GameGlobal.Mc_3 -= Event_Mc;
        GameGlobal.UpdateUI_TechnologyUI -= Event_Mc;
    }

    private void Event_Mc()
    {
        if (Technology.ID == -1)
        {
            return;
        }
        // IsChangeIcn is written only when the result of NumCompareTo changes, so
        // Bar_Active.SetActive is not called again for an unchanged state.
        if (!IsChangeIcn && GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(), Technology.CostRmb, true))
        {
            IsChangeIcn = true;
        }
        else if (IsChangeIcn && !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(), Technology.CostRmb, true))
        {
            IsChangeIcn = false;
        }
    }
    private void UpdateUI()
    {
        if (Technology.ID == -1)
        {
            return;
        }
        // Looks up the player's entry with the same ID and copies it through Technology.Copy; if
        // no entry matches, the fields already set stay as they are.
        for (var i = 0; i < GameGlobal.curPlayer.Technologys.Count; i++)
        {
            if (GameGlobal.curPlayer.Technologys[i].ID == Technology.ID)
            {
                Technology.Copy(Technology, GameGlobal.curPlayer.Technologys[i]);
                break;
            }
        }

        Name.text = string.Empty;
        Cost.text = Technology.CostRmb;
        // The [FFD700] prefix is an NGUI colour tag, so the formatted Add_Plus value is drawn in
        // that colour.
        Level_Plus.text = "+[FFD700]" + GameGlobal.CorrectForm(Technology.Add_Plus);
        Des.text = Technology.Des;
        Tips.text = Technology.Add_Plus;
       
    }
    private void TriggerOption(GameObject btn)
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);
        if (Technology.ID == -1)
        {
            var SupplyCostRmb = GameObject.Find("Supply_CostRMB");
            // Opens the Supply_CostRMB interface under UI Root only when it is not already open
            // and no guide step is active.
            if (SupplyCostRmb == null && (int)GameGlobal.curPlayer.Guide_Type == (int)GuideType.Null)
            {
                GameGlobal.OpenInterFace("Supply_CostRMB", GameObject.Find("UI Root").transform);
            }
            return;
        }

        IsTriggeredOptn = true;
    }
    /// <summary>
    /// Each assignment also shows or hides Bar_Active, so the bar always matches the flag.
    /// </summary>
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
    /// 是否有点击 升级购买科技
    /// </summary>
    public bool IsTriggeredOptn
    {
        get { return mIsTriOptn; }
        set
        {
            // Setting true calls Technology.Send and then rewrites Cost and Level_Plus, so the
            // labels show the values Send leaves in Technology; setting false only stores the
            // flag.
            if (value)
            {
                Technology.Send();
                Cost.text = Technology.CostRmb;
                Level_Plus.text = "+[FFD700]" + GameGlobal.CorrectForm(Technology.Add_Plus);
            }
            mIsTriOptn = value;
        }
    }
}
