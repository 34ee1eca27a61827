/*
 * Keeps the player's weapon, armor, food and soldier supply levels in GameGlobal.curPlayer in step
 * with their HUD bars, percentage labels and warning effects, and works out resupply costs. Each
 * of the four *Enduring methods applies a change, clamps it, redraws its bar, refreshes its
 * quartermaster or soldier panel and fires GameGlobal.Ec, and three of them also set a combat
 * modifier from the new level. Start calls all four with zero so the HUD shows the stored values.
 * AutoSupply refills low levels, and the SupplyCost methods turn current levels into formatted
 * cost strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResourceCtrl : MonoBehaviour
{
	public UISprite Progress_Weapon;
	public UISprite Progress_Armor;
	public UISprite Progress_Food;
	public UISprite Progress_Soldier;

	public UILabel FillAmount_Weapon;
	public UILabel FillAmount_Armor;
	public UILabel FillAmount_Food;
	public UILabel FillAmount_Soldier;
	public UILabel CurSoliderNum;

	public UILabel Money_1;
	public UILabel Money_2;
	public UILabel Money_3;

	/// <summary>
	/// Indexed 0 to 3 by the weapon, armor, food and soldier methods, so the list needs at least
	/// four entries before Start runs.
	/// </summary>
	public List<GameObject> WarningPars;

	static ResourceCtrl instance;

	private ResourceCtrl() { WarningPars = new List<GameObject>(); }
	public static int MaxWeaponEdr = 100;
	public static int MaxArmorEdr = 100;
	public static int MaxFoodEdr = 100;
	public static int MaxSoldierEdr = 100;

	// Use this for initialization
	void Start()
	{
		// A zero change redraws bars, labels, modifiers and warnings from the current player
		// values without altering them.
		WeaponEnduring(0);
		ArmorEnduring(0);
		FoodEnduring(0);
		SoldierEnduring(0);
		SoldierNumTxt();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(Input.GetKeyDown(KeyCode.S))
		{
			// No drain happens once the player is in the Victory state.
			if(GameGlobal.curPlayer.Role_State == RoleState.Victory)
				return;
			
			WeaponEnduring(-10);
			ArmorEnduring(-10);
			FoodEnduring(-10);
			if (GameGlobal.curPlayer.CurSoldierNum >= 100)
			{
				// Soldiers are only removed in whole blocks of 100, so a count below 100 is left
				// untouched.
				GameGlobal.ChangeCurSoldierNum(-100);
			}

		}

	}

	public static ResourceCtrl Instance
	{
		get
		{
			// Looked up lazily and cached; stays null and is retried on the next access if no
			// object named "UI Root" exists.
			if (instance == null)
			{
				GameObject go = GameObject.Find("UI Root");
				if (go != null)
					instance = go.GetComponent<ResourceCtrl>();
			}
			return instance;
		}
	}

	/// <summary>
	/// percent is a fraction of each maximum: with percent 0.3 and MaxWeaponEdr 100, weapons refill
	/// when CurWeaponEdr is below 30.
	/// </summary>
	public void AutoSupply(float percent)
	{
		if(GameGlobal.curPlayer.CurWeaponEdr < (MaxWeaponEdr * percent))
		{
			// Adding the full 100 relies on the clamp inside WeaponEnduring to stop at
			// MaxWeaponEdr.
			WeaponEnduring(100);
		}
		if(GameGlobal.curPlayer.CurArmorEdr < (MaxArmorEdr * percent))
		{
			ArmorEnduring(100);
		}
		if(GameGlobal.curPlayer.CurFoodEdr < (MaxFoodEdr * percent))
		{
			FoodEnduring(100);
		}
		if(GameGlobal.curPlayer.CurSoldierNum < (GameGlobal.curPlayer.MaxSoldierNum * percent))
		{
			// Passes MaxSoldierNum itself as the change, not the gap to the maximum.
			GameGlobal.ChangeCurSoldierNum(GameGlobal.curPlayer.MaxSoldierNum);
		}
	}

	public void WeaponEnduring(float num)
	{
		// Only a positive change restarts the bar's scale tween; drains update silently.
		if (num > 0)
		{
			Progress_Weapon.transform.GetComponent<TweenScl>().Reset();
		}
		GameGlobal.curPlayer.CurWeaponEdr += num;
		// Clamps to the range 0 to MaxWeaponEdr before the ratio is taken, so value is always
		// between 0 and 1.
		GameGlobal.curPlayer.CurWeaponEdr = GameGlobal.curPlayer.CurWeaponEdr > MaxWeaponEdr ? MaxWeaponEdr : GameGlobal.curPlayer.CurWeaponEdr < 0 ? 0 : GameGlobal.curPlayer.CurWeaponEdr;

		float value = GameGlobal.curPlayer.CurWeaponEdr / (MaxWeaponEdr * 1f);
		Progress_Weapon.fillAmount = value;

		FillAmount_Weapon.text = Mathf.RoundToInt(value * 100) + "%";

		if (value < 0.2f)
		{
            FillAmount_Weapon.gameObject.transform.localPosition = new Vector3(-22, 0, 0);
		}
		else
		{
			// Makes the label follow the bar's fill: value 0.5 puts it at 5, value 1 at 50; below
			// 0.2 it is pinned at -22.
			FillAmount_Weapon.gameObject.transform.localPosition = new Vector3(-40 + value * 90, 0, 0);
		}

		SubUI_Quartermaster[] subQuar = GameObject.FindObjectsOfType<SubUI_Quartermaster>();

		for (int i = 0; i < subQuar.Length; i++)
		{
			// Only the first quartermaster panel with ID -1 is refreshed, since supply cost
			// depends on CurWeaponEdr.
			if (subQuar[i].Quartermaster.ID == -1)
			{
				subQuar[i].UpdateSupplyCost();
				break;
			}
		}

		if (value >= 0.9f)
		{
			// Picks a random attack multiplier between 1 and 1.21 at 90% or more; because earlier
			// branches catch 0.5 and above, the next tiers apply as 0.4 to 0.5 gives 0.8, 0.3 to
			// 0.4 gives 0.7, and so on down to 0.2 under 0.1.
			GameGlobal.curPlayer.attack_plus_1 = UnityEngine.Random.Range(1f, 1.21f);
		}
		else if (value >= 0.5f && value < 0.9f)
		{
			GameGlobal.curPlayer.attack_plus_1 = 1f;
		}
		else if (value >= 0.4f && value < 0.6f)
		{
			GameGlobal.curPlayer.attack_plus_1 = 0.8f;
		}
		else if (value >= 0.3f && value < 0.4f)
		{
			GameGlobal.curPlayer.attack_plus_1 = 0.7f;
		}
		else if (value >= 0.2f && value < 0.3f)
		{
			GameGlobal.curPlayer.attack_plus_1 = 0.6f;
		}
		else if (value >= 0.1f && value < 0.2f)
		{
			GameGlobal.curPlayer.attack_plus_1 = 0.4f;
		}
		else
		{
			GameGlobal.curPlayer.attack_plus_1 = 0.2f;
		}

		WarningPars[0].SetActive(value < 0.5f);

		// Ec is invoked only when something has subscribed to it.
		if (GameGlobal.Ec != null)
			GameGlobal.Ec();
	}

	public void ArmorEnduring(float num)
	{
		if (num > 0)
		{
			Progress_Armor.transform.GetComponent<TweenScl>().Reset();
		}
		GameGlobal.curPlayer.CurArmorEdr += num;
		// Same clamp and ratio as weapons, against MaxArmorEdr.
		GameGlobal.curPlayer.CurArmorEdr = GameGlobal.curPlayer.CurArmorEdr > MaxArmorEdr ? MaxArmorEdr : GameGlobal.curPlayer.CurArmorEdr < 0 ? 0 : GameGlobal.curPlayer.CurArmorEdr;
		float value = GameGlobal.curPlayer.CurArmorEdr / (MaxArmorEdr * 1f);
		Progress_Armor.fillAmount = value;

		FillAmount_Armor.text = Mathf.RoundToInt(value * 100) + "%";

		if (value < 0.2f)
		{

            FillAmount_Armor.gameObject.transform.localPosition = new Vector3(-27, 0, 0);
		}
		else
		{
			FillAmount_Armor.gameObject.transform.localPosition = new Vector3(-45 + value * 90, 0, 0);
		}

		SubUI_Quartermaster[] subQuar = GameObject.FindObjectsOfType<SubUI_Quartermaster>();
		
		for(int i = 0; i < subQuar.Length; i++)
		{
			if(subQuar[i].Quartermaster.ID == -2)
			{
				subQuar[i].UpdateSupplyCost();
				break;
			}
		}

		// 更新ui 士兵属性减免加成
		if (value > 0.5f && value <= 1)
		{
			// Upper bounds are inclusive here: 0.5 exactly gives casualty_plus 1, 0.1 gives 4 and
			// anything at or under 0.1 gives 5.
			GameGlobal.curPlayer.casualty_plus = 0;
		}
		else if (value > 0.4f && value <= 0.5f)
		{
			GameGlobal.curPlayer.casualty_plus = 1;
		}
		else if (value > 0.3f && value <= 0.4f)
		{
			GameGlobal.curPlayer.casualty_plus = 2;
		}
		else if (value > 0.2f && value <= 0.3f)
		{
			GameGlobal.curPlayer.casualty_plus = 3;
		}
		else if (value > 0.1f && value <= 0.2f)
		{
			GameGlobal.curPlayer.casualty_plus = 4;
		}
		else
		{
			GameGlobal.curPlayer.casualty_plus = 5;
		}

		// The warning turns on strictly below 0.5, so at exactly half armor it is off while
		// casualty_plus is already 1.
		WarningPars[1].SetActive(value < 0.5f);
		
		if (GameGlobal.Ec != null)
			GameGlobal.Ec();
	}

	public void FoodEnduring(float num)
	{
		if (num > 0)
		{
			Progress_Food.transform.GetComponent<TweenScl>().Reset();
		}
		GameGlobal.curPlayer.CurFoodEdr += num;
		GameGlobal.curPlayer.CurFoodEdr = GameGlobal.curPlayer.CurFoodEdr > MaxFoodEdr ? MaxFoodEdr : GameGlobal.curPlayer.CurFoodEdr < 0 ? 0 : GameGlobal.curPlayer.CurFoodEdr;
		float value = GameGlobal.curPlayer.CurFoodEdr / (MaxFoodEdr*1f);
		Progress_Food.fillAmount = value;

		FillAmount_Food.text = Mathf.RoundToInt(value * 100) + "%";

		if (value < 0.2f)
		{
			FillAmount_Food.gameObject.transform.localPosition = new Vector3(-27, 0, 0);
		}
		else
		{
			FillAmount_Food.gameObject.transform.localPosition = new Vector3(-45 + value * 90, 0, 0);
		}

		SubUI_Quartermaster[] subQuar = GameObject.FindObjectsOfType<SubUI_Quartermaster>();

		for (int i = 0; i < subQuar.Length; i++)
		{
			if (subQuar[i].Quartermaster.ID == -3)
			{
				subQuar[i].UpdateSupplyCost();
				break;
			}
		}

		// Same inclusive-upper tiers as armor: 0.45 gives attack_plus_2 0.8 and 0.05 gives 0.1.
		if (value > 0.5f && value <= 1)
		{
			GameGlobal.curPlayer.attack_plus_2 = 1;
		}
		else if (value > 0.4f && value <= 0.5f)
		{
			GameGlobal.curPlayer.attack_plus_2 = 0.8f;
		}
		else if (value > 0.3f && value <= 0.4f)
		{
			GameGlobal.curPlayer.attack_plus_2 = 0.6f;
		}
		else if (value > 0.2f && value <= 0.3f)
		{
			GameGlobal.curPlayer.attack_plus_2 = 0.4f;
		}
		else if (value > 0.1f && value <= 0.2f)
		{
			GameGlobal.curPlayer.attack_plus_2 = 0.2f;
		}
		else
		{
			GameGlobal.curPlayer.attack_plus_2 = 0.1f;
		}

		WarningPars[2].SetActive(value < 0.5f);
		
		if (GameGlobal.Ec != null)
			GameGlobal.Ec();
	}

	public void SoldierEnduring(float num, bool add = false)
	{
		// Here the tween restart is controlled by the add flag rather than by the sign of num.
		if (add == true)
		{
			Progress_Soldier.transform.GetComponent<TweenScl>().Reset();
		}
		GameGlobal.curPlayer.CurSoldierEdr += num;
		GameGlobal.curPlayer.CurSoldierEdr = GameGlobal.curPlayer.CurSoldierEdr > MaxSoldierEdr ? MaxSoldierEdr : GameGlobal.curPlayer.CurSoldierEdr < 0 ? 0 : GameGlobal.curPlayer.CurSoldierEdr;
		// The bar uses the ratio of CurSoldierNum to MaxSoldierNum, and CurSoldierEdr is then
		// overwritten with that ratio as a percentage, so 300 of 1000 soldiers stores 30.
		float value = GameGlobal.curPlayer.CurSoldierNum / (GameGlobal.curPlayer.MaxSoldierNum * 1f);
		GameGlobal.curPlayer.CurSoldierEdr = value*100;
        Progress_Soldier.fillAmount = value;
		
		FillAmount_Soldier.text = Mathf.RoundToInt(value * 100) + "%";

		if (value < 0.2f)
		{
			FillAmount_Soldier.gameObject.transform.localPosition = new Vector3(-27, 0, 0);
		}
		else
		{
			FillAmount_Soldier.gameObject.transform.localPosition = new Vector3(-45 + value * 90, 0, 0);
		}

		SubUI_Soldier[] subSoldier = GameObject.FindObjectsOfType<SubUI_Soldier>();

		for (int i = 0; i < subSoldier.Length; i++)
		{
			// Refreshes only the first soldier panel whose Soldier.ID is -1.
			if (subSoldier[i].Soldier.ID == -1)
			{
				subSoldier[i].UpdateSupplyCost();
				break;
			}
		}

		WarningPars[3].SetActive(value < 0.5f);
		
		if (GameGlobal.Ec != null)
			GameGlobal.Ec();
	}


	public void SoldierNumTxt()
	{
		// Writes through Instance, so the label on the UI Root component is the one updated;
		// [00ff00] and [-] are NGUI color tags around the maximum.
		ResourceCtrl.Instance.CurSoliderNum.text = GameGlobal.curPlayer.CurSoldierNum + "/[00ff00]" + GameGlobal.curPlayer.MaxSoldierNum + "[-]";
	}

	public string SupplyCost_Weapon()
	{
		// 已驻扎护院能力
		int cq = 1;
		for (int i = 0; i < GameGlobal.curPlayer.Quartermasters.Count; i++)
		{
			// cq is the level of the first quartermaster of type 0, or 1 if none is stationed.
			if (GameGlobal.curPlayer.Quartermasters[i].TypeID == 0)
			{
				cq = GameGlobal.curPlayer.Quartermasters[i].Level;
				break;
			}
		}

		// Higher durability lowers the cost: MaxSoldierNum 1000, cq 2, CurWeaponEdr 75 gives 2000
		// / 1.0 = 2000, while at 0 durability the divisor is 0.25 and the cost is 8000.
		long value = (long)(GameGlobal.curPlayer.MaxSoldierNum * cq / (0.25f + GameGlobal.curPlayer.CurWeaponEdr * 0.01f));

		return GameGlobal.Num(value);
	}

	public string SupplyCost_Armor()
	{
		// 已驻扎护院能力
		int cq = 1;
		for (int i = 0; i < GameGlobal.curPlayer.Quartermasters.Count; i++)
		{
			if (GameGlobal.curPlayer.Quartermasters[i].TypeID == 1)
			{
				cq = GameGlobal.curPlayer.Quartermasters[i].Level;
				break;
			}
		}
		// Same formula as weapons with type 1 quartermasters and a 0.45 base divisor.
		long value = (long)(GameGlobal.curPlayer.MaxSoldierNum * cq / (0.45f + GameGlobal.curPlayer.CurArmorEdr * 0.01f));

		return GameGlobal.Num(value);
	}

	public string SupplyCost_Food()
	{
		// 已驻扎护院能力
		int cq = 0;
		for (int i = 0; i < GameGlobal.curPlayer.Quartermasters.Count; i++)
		{
			if (GameGlobal.curPlayer.Quartermasters[i].TypeID >= 2)
			{
				cq += GameGlobal.curPlayer.Quartermasters[i].Level;
			}
		}
		long value = (long)(GameGlobal.curPlayer.MaxSoldierNum * cq / (0.35f + GameGlobal.curPlayer.CurFoodEdr * 0.01f));

		return GameGlobal.Num(value);
	}

	public string SupplyCost_Soldier()
	{
		int cq = 0;
		// Leaves cq equal to CurSoldierLevel when that is positive and 0 otherwise.
		for (int i = 0; i < GameGlobal.curPlayer.CurSoldierLevel; i++)
		{
			cq += 1;
		}
		// CurSoldierEdr holds the soldier fill percentage set by SoldierEnduring, so a full army
		// divides by 1.05.
		long value = (long)(GameGlobal.curPlayer.MaxSoldierNum * cq / (0.05f + GameGlobal.curPlayer.CurSoldierEdr * 0.01f));

		return GameGlobal.Num(value);
	}
}
