/*
 * Runs one hero row: the player buys the hero with the second currency, switches to it once
 * bought, and the row marks the hero currently on stage. Update polls every frame: it keeps the
 * button shown for bought or empty rows, otherwise toggles it by affordability, and re-runs
 * UpdateUI when the row's Icn is hidden but its hero is no longer active. A click calls
 * RoleUI.Send through IsTriggeredOptn, then SendedUI relabels the row.
 */
using UnityEngine;

public class SubUI_RoleUI : MonoBehaviour
{
    bool mIsTriOptn;
    bool m_changeIcn;
    public Config.RoleUI RoleUI = new Config.RoleUI();

    public UILabel Name;
    public UILabel Cost;
    public UILabel Des_Txt;
    public UILabel Des_Num;
    public UILabel Tips;
    public GameObject Icn;
    public GameObject Bar_Active;
    public GameObject TriggerOptnBtn;

    void Start()
    {
        UIEventListener.Get(TriggerOptnBtn).onClick = TriggerOption;
        UpdateUI();
    }

    void Update()
    {
        if (RoleUI.ID == -1 || GameGlobal.curPlayer.HeroBuyIndexes[RoleUI.HeroIndex] == 1)
        {
            if (!TriggerOptnBtn.activeInHierarchy)
            {
                TriggerOptnBtn.SetActive(true);
            }            
        }
        else 
        {
            Event_Mc();
        }
        // Only SendedUI hides Icn, so this restores cost and icon after the player switches to
        // another hero; SendedUI hides them again while the hero stays bought.
        if (!Icn.activeInHierarchy && RoleUI.HeroIndex != GameGlobal.curPlayer.Hero_Anima_Index)
        {
            UpdateUI();
        }
    }

    void Event_Mc()
    {
        if (RoleUI.ID == -1 || GameGlobal.curPlayer.HeroBuyIndexes[RoleUI.HeroIndex] == 1)
        {
            return;
        }
        if (!TriggerOptnBtn.activeInHierarchy && GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(), RoleUI.Cost, true))
        {
            TriggerOptnBtn.SetActive(true);
        }
        else if (TriggerOptnBtn.activeInHierarchy && !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_2.GetMoney(), RoleUI.Cost, true))
        {
            TriggerOptnBtn.SetActive(false);
        }
    }

    void UpdateUI()
    {
        if(RoleUI.ID != -1)
        {  
            Name.text = RoleUI.Name;
            Cost.text = GameGlobal.CorrectForm(RoleUI.Cost);
            Tips.text = string.Empty;
            Icn.SetActive(true);
            if (RoleUI.ID != 7)
            {
                Des_Txt.text = RoleUI.Des;
                Des_Num.text = RoleUI.Des_num;
                // Places the number 5 units after the end of the printed description: text at x
                // -100 with width 80 puts Des_Num at x -15. ID 7 keeps its existing description
                // labels.
                float descEnd = Des_Txt.printedSize.x + Des_Txt.transform.localPosition.x;
                Des_Num.transform.localPosition = new Vector3(descEnd + 5f, Des_Num.transform.localPosition.y, 0f);
            }
        }
        SendedUI();
    }

    void SendedUI()
    {
        if (GameGlobal.curPlayer.HeroBuyIndexes[RoleUI.HeroIndex] == 1 )
        {
            Tips.text = "切换";
            Cost.text = string.Empty;
            if (Icn.activeInHierarchy)
            {
                Icn.SetActive(false);
            }
            IsChangeIcn = true;
        }
        // Checked after the bought state, so an active hero shows the on-stage tip; this branch
        // also updates the player's hero name and head icon.
        if (RoleUI.HeroIndex == GameGlobal.curPlayer.Hero_Anima_Index)
        {
            Tips.text = "已上场";
            Cost.text = string.Empty;
            if (Icn.activeInHierarchy)
            {
                Icn.SetActive(false);
            }
            GameGlobal.curPlayer.curHeroName = RoleUI.Name;
            GameCtrl.Instance.ChangeHeadIcn();
            IsChangeIcn = true;
        }
    }

    void TriggerOption(GameObject btn)
    {
		GameCtrl.Instance.PlayAudio(1);
        IsTriggeredOptn = true;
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
    /// Setting true sends the row's action and relabels it. The setter itself checks no price; in
    /// this class the button's visibility is the only gate.
    /// </summary>
    public bool IsTriggeredOptn
    {
        get { return mIsTriOptn; }
        set
        {
            if (value)
            {
                RoleUI.Send();
                SendedUI();
            }
            mIsTriOptn = value;
        }
    }
}
