/*
 * Drives one attack-city upgrade row: it syncs its AttackCity data from the player's list, fills
 * the name, level, cost and bonus labels, and shows the upgrade button only while the player's
 * third currency covers GradeUp_Cost. A click runs TriggerOption, which checks money and level
 * before setting IsTriggeredOptn, whose setter levels up the data, reloads the linked
 * AttackCityCtrl and redraws the labels. Update plays a grow-then-shrink animation on the level
 * label after each upgrade. At MaxLevel the row switches to a "Max" state with the button kept
 * visible.
 */
using UnityEngine;
using static Config;

public class SubUI_AttackCity : MonoBehaviour
{
    public OptionType CurType;
	public AttackCity AttackCity = new AttackCity();
	public GameObject AttackCityObj;

	public UILabel Name;
	public UILabel Tips;
	public UILabel Des;
	public UILabel Level;
	public UILabel Cost;
    public UILabel Level_Plus;
    public GameObject Label_sec_1;
    public GameObject Label_sec_2;
    public GameObject Label_sec_LevelPlus;
	public GameObject TriggerOptnBtn;

	public GameObject Icn;
	public UISprite Icon;
	public GameObject Bar_Active;
    float labelWidth;

    bool mIsTriOptn = false;
	public bool IsTriggeredOptn
	{
		get { return mIsTriOptn; }
		set
		{
			// Only setting true does work; setting false just stores the flag.
			if (value)
			{
                AttackCity.LevelUp();
                AttackCityObj.GetComponent<AttackCityCtrl>().Load();
				if (!IsChangeIcn)
				{
					IsChangeIcn = true;
				}

				// Starts the level label's pop animation that Update runs.
				TweenScale_En = true;
				TweenScale_De = false;
				// 选项等级
				Level.text = "Lv." + AttackCity.Level.ToString() + "/[00ff00]" + AttackCity.MaxLevel + "[-]";
				// 升级花费
				Cost.text = AttackCity.GradeUp_Cost;
                // 文本
                if (AttackCity.Level_Plus != -1)
                {
                    // Level_Plus of -1 means the entry has no percentage bonus, so only the time
                    // reduction is shown; with Level_Plus 0.05 the text reads +5%.
                    Level_Plus.text = AttackCity.Level == 0 ? "+[FFD700]0" : "+[FFD700]" + (AttackCity.Level_Plus * 100).ToString("f0") + "%[-]\t -[FFD700]" + AttackCity.TimeReduce + " [-]";
                }
                else
                {
                    Level_Plus.text = AttackCity.Level == 0 ? "+[FFD700]0" : "-[FFD700]" + AttackCity.TimeReduce + " [-]";
                }

                // The total is per-level values times Level: Level_Plus 0.05 at Level 3 shows
                // +15%, and TimeReduce is likewise multiplied by Level.
                Des.text = AttackCity.Level_Plus == -1 ? "[FFD700]" +  AttackCity.DeltaTime + " [-](-" + AttackCity.TimeReduce * AttackCity.Level + " )" : "+[FFD700]" + (AttackCity.Level_Plus * AttackCity.Level * 100).ToString("f0") + "%[-] [FFD700]" + AttackCity.DeltaTime + " [-](-" + AttackCity.TimeReduce * AttackCity.Level + " )";

                if(AttackCity.Level > 0)
                {
                    Label_sec_LevelPlus.SetActive(true);
                }

                // 计算 Label_sec_1&2 的 localposition
                SetLabel_CDPos();

                // Runs last so the max-level state overrides the cost and bonus labels just set.
                LevelMax();
			}
			mIsTriOptn = value;
		}
	}

    public bool IsChangeIcn
    {
        get { return m_changeIcn; }
        set
        {
            m_changeIcn = value;
            if (value)
            {
                Icon.alpha = 1;
            }
            
            // The active bar follows the flag both ways, while the icon alpha is only raised,
            // never lowered.
            Bar_Active.SetActive(value);
        }
    }

    bool m_changeIcn;
    bool TweenScale_En;
    bool TweenScale_De;

	void Start()
	{
		// Both money and attack-city updates rerun the affordability check; OnDestroy removes
		// these same handlers so destroyed rows are not called.
		GameGlobal.Mc_3 += new GameGlobal.MoneyChange_3(Event_Mc);
		GameGlobal.UpdateUI_AttackCityUI += new GameGlobal.UpdateUI_AttackCity(Event_Mc);
		UIEventListener.Get(TriggerOptnBtn).onClick = TriggerOption;
		UpdateUI();
		Event_Mc();
	}

	void OnDestroy()
	{
		GameGlobal.Mc_3 -= Event_Mc;
		GameGlobal.UpdateUI_AttackCityUI -= Event_Mc;
	}

	void Update()
	{
		// Marks rows loaded at level 1 or higher as active without an upgrade click.
		if (AttackCity.Level >= 1 && !IsChangeIcn)
		{
			IsChangeIcn = true;
		}

        // 等级字体变大
        if (TweenScale_En)
		{
			if (Level.transform.localScale.x < 1.5f)
			{
				// MoveTowards from 0 returns the smaller of Time.deltaTime * 7 and 0.5, so the
				// label grows by at most 0.5 per frame until its x scale reaches 1.5.
				Level.transform.localScale += Vector3.one * Mathf.MoveTowards(0, 0.5f, Time.deltaTime * 7);
			}
			else
			{
				TweenScale_De = true;
			}
		}

		// 等级字体变小
		if (TweenScale_De)
		{
            // Shrinks at a faster rate, then snaps to exactly 1 so the label never stays below its
            // normal size.
            Level.transform.localScale -= Vector3.one * Mathf.MoveTowards(0, 0.5f, Time.deltaTime * 10);
			TweenScale_En = false;

			if (Level.transform.localScale.x <= 1)
			{
				Level.transform.localScale = new Vector3(1, 1, 1);
				TweenScale_De = false;
			}
		}

		if (AttackCity.TypeID != 0)
			return;
	}

    // 事件通知
	void Event_Mc()
	{
        // Skipped at max level so the button that LevelMax forces visible is not hidden again.
        if (AttackCity.Level == AttackCity.MaxLevel)
            return;

		// The button is shown or hidden only when its current state disagrees with affordability.
		if (!TriggerOptnBtn.activeInHierarchy && GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(), AttackCity.GradeUp_Cost, true))
		{
			TriggerOptnBtn.SetActive(true);
		}
		else if (TriggerOptnBtn.activeInHierarchy && !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(), AttackCity.GradeUp_Cost, true))
		{
			TriggerOptnBtn.SetActive(false);
		}
	}

	// 更新UI
	void UpdateUI()
	{
		// An ID of -1 leaves the row without syncing or drawing labels.
		if (AttackCity.ID == -1)
			return;

		for (int i = 0; i < GameGlobal.curPlayer.AttackCitys.Count; i++)
		{
			if (GameGlobal.curPlayer.AttackCitys[i].ID == AttackCity.ID)
			{
				// Takes the values from the player's entry with the same ID; the first match wins.
				AttackCity.Copy(AttackCity, GameGlobal.curPlayer.AttackCitys[i]);
				break;
			}
		}

		Name.text = "[00FFDD]" + AttackCity.Name + "[-]";
		Level.text = "Lv." + AttackCity.Level.ToString() + "/[00ff00]" + AttackCity.MaxLevel + "[-]";
		Cost.text = AttackCity.GradeUp_Cost;
        if (AttackCity.Level_Plus != -1)
        {
            Level_Plus.text = AttackCity.Level == 0 ? "+[FFD700]0" : "+[FFD700]" + (AttackCity.Level_Plus * 100).ToString("f0") + "%[-]\t -[FFD700]" + AttackCity.TimeReduce + " [-]";
        }
        else
        {
            Level_Plus.text = AttackCity.Level == 0 ? "+[FFD700]0" : "-[FFD700]" + AttackCity.TimeReduce + " [-]";
        }

        Des.text = AttackCity.Level_Plus == -1 ? "[FFD700]" + AttackCity.DeltaTime + " [-] (-" + AttackCity.TimeReduce * AttackCity.Level + " )" : "+[FFD700]" + (AttackCity.Level_Plus * AttackCity.Level * 100).ToString("f0") + "%[-] [FFD700]" + AttackCity.DeltaTime + " [-] (-" + AttackCity.TimeReduce * AttackCity.Level + " )";

        if (AttackCity.Level > 0)
        {
            Label_sec_LevelPlus.SetActive(true);
        }

        // 计算 Label_sec_1&2 的 localposition
        SetLabel_CDPos();

        LevelMax();
	}

    // 触发选项
	void TriggerOption(GameObject btn)
	{
		GameCtrl.Instance.PlayAudio(1);

        // Re-checks money at click time, since the button's visibility may lag behind the balance.
        if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurMoney_3.GetMoney(), AttackCity.GradeUp_Cost, true))
            return;

		if (AttackCity.Level >= AttackCity.MaxLevel)
			return;

		IsTriggeredOptn = true;
	}

    // 已经满级了
    void LevelMax()
    {
        if (AttackCity.Level != AttackCity.MaxLevel)
            return;

        // The cost label becomes "Max" and the bonus line and icon are hidden.
        Cost.text = "Max";
        Level_Plus.text = string.Empty;
        Icn.SetActive(false);
        Label_sec_LevelPlus.SetActive(false);

        if (!TriggerOptnBtn.activeInHierarchy)
            TriggerOptnBtn.SetActive(true);
    }

    // 计算 Label_sec_1&2 的 localposition
    void SetLabel_CDPos()
    {
        // These strings mirror the Des text without color tags, so their character counts
        // approximate where each part ends on screen.
        string Sec1 = AttackCity.Level_Plus == -1 ? AttackCity.DeltaTime + " (-" + AttackCity.TimeReduce * AttackCity.Level + " )" : "+" + (AttackCity.Level_Plus * AttackCity.Level * 100).ToString("f0") + "% " + AttackCity.DeltaTime + " (-" + AttackCity.TimeReduce * AttackCity.Level + " )";
        string Sec1_Color = AttackCity.Level_Plus == -1 ? AttackCity.DeltaTime.ToString() : "+" + (AttackCity.Level_Plus * AttackCity.Level * 100).ToString("f0") + "% " + AttackCity.DeltaTime;
        string Sec2 = AttackCity.Level_Plus == -1 ? AttackCity.DeltaTime + " (-" + AttackCity.TimeReduce * AttackCity.Level : "+" + (AttackCity.Level_Plus * AttackCity.Level * 100).ToString("f0") + "% " + AttackCity.DeltaTime + " (-" + AttackCity.TimeReduce * AttackCity.Level;
        // Treats Des as centered and maps a character fraction to a width offset: Des at x 0 with
        // width 200 and a fraction of 0.5 gives 10 + 0 + 100 - 100 = 10.
        float PosX_1 = 10 + Des.transform.transform.localPosition.x + Des.width * (Sec1_Color.Length / (Sec1.Length * 1f)) - (Des.width / 2f);
        float PosX_2 = 10 + Des.transform.transform.localPosition.x + Des.width * (Sec2.Length / (Sec1.Length * 1f)) - (Des.width / 2f);
        Label_sec_1.transform.localPosition = new Vector3(PosX_1, Label_sec_1.transform.localPosition.y, 0f);
        Label_sec_2.transform.localPosition = new Vector3(PosX_2, Label_sec_2.transform.localPosition.y, 0f);
        Sec1 = null;
        Sec1_Color = null;
        Sec2 = null;
    }
}
