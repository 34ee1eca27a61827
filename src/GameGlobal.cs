/*
 * Keeps the game's shared state and helper routines in static members: the current player record,
 * resource paths, UI callbacks and on-screen positions. Large amounts are carried as strings of a
 * mantissa plus one unit letter, where '@' (code 64) means no unit and each later letter is a
 * further factor of 1000, so "1.5B" is 1,500,000. The parse, format, add, multiply, divide and
 * compare helpers for that notation feed the MoneyTool wrappers. The currency, soldier, prefab and
 * city-HP routines build on those wrappers and update `curPlayer` and the HUD labels.
 * `GetPlayPrefs` loads the saved player and then applies offline progress through `CheckAward` and
 * `CheckCItyID`; `SetPrefs` writes the player back.
 */
using anysdk;
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class GameGlobal : MonoBehaviour
{
	public delegate void Guide_TriggerBtn();

	public delegate void AutoTask();

	/// <summary>
	/// The three MoneyChange callbacks are fired by the matching ChangeMoney_1/2/3 after the
	/// balance and its label have been updated.
	/// </summary>
	public delegate void MoneyChange_1();

	public delegate void MoneyChange_2();

	public delegate void MoneyChange_3();

	public delegate void EcChange();

	public delegate void UpdateUI_Task();

	public delegate void UpdateUI_Quartermaster();

	public delegate void UpdateUI_AttackCity();

	public delegate void UpdateUI_Solider();

	public delegate void UpdateUI_Skill();

	public delegate void UpdateUI_Technology();

	public static GameGlobal.AutoTask Auto_Task = null;

	/// <summary>
	/// Invoked by ChangeMoney_1 after each balance change, when it is not null.
	/// </summary>
	public static GameGlobal.MoneyChange_1 Mc_1 = null;

	public static GameGlobal.MoneyChange_2 Mc_2 = null;

	public static GameGlobal.MoneyChange_3 Mc_3 = null;

	public static GameGlobal.UpdateUI_Task UpdateUI_TaskUI;

	public static GameGlobal.UpdateUI_Task UpdateUI_QuartermasterUI;

	public static GameGlobal.UpdateUI_AttackCity UpdateUI_AttackCityUI;

	public static GameGlobal.UpdateUI_Task UpdateUI_SoliderUI;

	public static GameGlobal.UpdateUI_Skill UpdateUI_SkillUI;

	public static GameGlobal.UpdateUI_Technology UpdateUI_TechnologyUI;

	public static GameGlobal.EcChange Ec = null;

	/// <summary>
	/// The path prefixes are joined with asset names and passed to Resources.Load, so each one ends
	/// in a slash.
	/// </summary>
	public static string DataPath = "Data/";

	public static string GUIPath = "GUI/";

	public static string AudioPath = "AudioClip/";

	public static string PrefabPath = "Prefab/";

	public static string ParticlePath = "Particle/";

	public static string AudioPath_Menu = "AudioClip/Menu/";

	public static string AudioPath_Btn = "AudioClip/Button/";

	public static string AudioPath_GrUp = "AudioClip/GradeUp/";

	public static string AudioPath_Beat = "AudioClip/Beat/";

	public static string AudioPath_Walk = "AudioClip/Walk/";

	public static string PrefabPath_Hero = "Prefab/Animation/Hero/";

	public static string PrefabPath_Sd_Move = "Prefab/Animation/Soldier/Move/";

	public static string PrefabPath_Sd_Attack = "Prefab/Animation/Soldier/Attack/";

	public static string PrefabPath_M_Sd_Move = "Prefab/Animation/M_Soldier/";

	public static string PrefabPath_ParticleMask = "Prefab/ParticleMask/";

	public static string PrefabPath_Task = "Prefab/Task/";

	public static string PrefabPath_Quartermaster = "Prefab/Quartermaster/";

	public static string PrefabPath_Soldier = "Prefab/Soldier/";

	public static string PrefabPath_Gallery = "Prefab/Gallery/";

	public static string AudioName_Menu = "Menu_";

	public static string AudioName_Btn = "Btn_";

	public static string AudioName_GrUp = "GrUp_";

	public static string AudioName_Beat = "Beat_";

	public static string AudioName_Walk = "Walk_";

	public static string PrefabName_ParticleMask = "ParticleMask_";

	public static string PrefabName_Task = "SubUI_Task_";

	public static string PrefabName_Quartermaster = "SubUI_Quartermaster_";

	public static string PrefabName_Soldier = "SubUI_Soldier_";

	public static string PrefabName_Gallery = "UI_GalleryView_";

	public static string GameName = string.Empty;

	public static string ErrorTips = string.Empty;

	/// <summary>
	/// Holds the single live player record. GetPlayPrefs replaces it with the deserialized save,
	/// and SetPrefs serializes it.
	/// </summary>
	public static PlayerData curPlayer = new PlayerData();

	/// <summary>
	/// Read by CheckAward as the start of the offline period.
	/// </summary>
	public static DateTime LastConnectTime = DateTime.MinValue;

	public static Vector3 CritalPosL = new Vector3(-370f, 210f, 0f);

	public static Vector3 LimitPosL = new Vector3(-370f, 210f, 0f);

	public static Vector3 CritalPosR = new Vector3(720f, 210f, 0f);

	public static Vector3 WallPos = new Vector3(70f, 0f, 0f);

	public static Vector3 SceneTxtPos = new Vector3(-80f, -202f, 0f);

	public static Vector3 FollowPos = new Vector3(-30f, -35f, 0f);

	/// <summary>
	/// Template objects cloned by BeforeHandContrl; InitTextDamage clones them again for each
	/// damage number.
	/// </summary>
	private static GameObject HUDText_HeroAttack;

	private static GameObject HUDText_PetAttack;

	private static GameObject HUDText_HeroAttackCritical;

	/// <summary>
	/// Bounds for the random offset of non-city damage text in InitTextDamage.
	/// </summary>
	public static float FloatingTxtPos_X_Min = -80f;

	public static float FloatingTxtPos_X_Max = 30f;

	public static float FloatingTxtPos_Y_Min = -80f;

	public static float FloatingTxtPos_Y_Max = 50f;

	public static float HeroPx = -370f;

	public static int MaxTaskID = 0;

	public static int CurSoldierPrefabNum = 0;

	public static bool HasRefrehPrefab = false;

	public static int MaxSoldierLevel = 0;

	public static bool IsGUI = false;

	public static string Error = string.Empty;

	/// <summary>
	/// Must run before InitTextDamage, because that method instantiates these templates.
	/// </summary>
	public static void BeforeHandContrl()
	{
		GameGlobal.HUDText_HeroAttack = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.PrefabPath + "FloatingText/HUDText_HeroAttack")) as GameObject;
		GameGlobal.HUDText_PetAttack = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.PrefabPath + "FloatingText/HUDText_PetAttack")) as GameObject;
		GameGlobal.HUDText_HeroAttackCritical = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.PrefabPath + "FloatingText/HUDText_HeroAttackCritical")) as GameObject;
	}

	/// <summary>
	/// Flips IsGUI on each call instead of setting it, so two calls in a row leave it where it
	/// started. The message is stored in Error either way.
	/// </summary>
	public static void ShowGUITips(string tips)
	{
		GameGlobal.IsGUI = !GameGlobal.IsGUI;
		GameGlobal.Error = tips;
	}

	public static void InitErrorTips()
	{
		CloseAndOpen.Instance.OpenInterFace("ErrorTips", "UI Root");
	}

	/// <summary>
	/// Unity names a clone "&lt;prefab&gt;(Clone)", and that suffix is 7 characters, so the
	/// Substring gives the instance its prefab name back.
	/// </summary>
	public static void OpenInterFace(string name, Transform parent)
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.PrefabPath + name)) as GameObject;
		go.name = go.name.Substring(0, go.name.Length - 7);
		Common.Helper.Bind(parent, go, false);
	}

	public static void SetIcon(UITexture Img, string name)
	{
		Img.mainTexture = Resources.Load(GameGlobal.GUIPath + name, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Formats a duration in seconds in the unit that capacity selects. For cd = 5400, capacity 1
	/// gives "1.5" hours, 2 gives "90.0" minutes and 3 gives "5400" seconds; any other capacity
	/// returns an empty string.
	/// </summary>
	public static string ShowRestTime(float cd, int capacity = 3)
	{
		string result = string.Empty;
		float hours = 0f;
		float minutes = 0f;
		float seconds = 0f;
		switch (capacity)
		{
		case 1:
			hours = cd / 3600f;
			result = hours.ToString("f1");
			break;
		case 2:
			minutes = cd / 60f;
			result = minutes.ToString("f1");
			break;
		case 3:
			seconds = cd;
			result = seconds.ToString("f0");
			break;
		}
		return result;
	}

	/// <summary>
	/// Rolls an integer from 0 to 999 and succeeds when it falls below 1000 × percent. For percent
	/// 0.25 the threshold is 250, so 250 of the 1000 outcomes succeed. A percent of 1 or more
	/// always succeeds, and 0 or less never does.
	/// </summary>
	public static bool RunRandom(float percent)
	{
		int roll = UnityEngine.Random.Range(0, 1000);
		float threshold = 1000f * percent;
		return roll < threshold;
	}

	/// <summary>
	/// Joins the code of each UTF-16 char with '-', so "AB" becomes "65-66". Each char is converted
	/// on its own, so a surrogate half makes ConvertToUtf32 throw.
	/// </summary>
	public static string ConvertUtf(string str)
	{
		string codes = string.Empty;
		char[] chars = str.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			char c = chars[i];
			codes += ((codes.Length == 0) ? string.Empty : "-") + char.ConvertToUtf32(c.ToString(), 0);
		}
		return codes;
	}

	/// <summary>
	/// Inverse of ConvertUtf: "65-66" gives "AB". An empty input splits into one empty part, and
	/// int.Parse throws on it.
	/// </summary>
	public static string FormUtf(string code)
	{
		string text = string.Empty;
		string[] codes = code.Split("-"[0]);
		for (int i = 0; i < codes.Length; i++)
		{
			string s = codes[i];
			text += char.ConvertFromUtf32(int.Parse(s));
		}
		return text;
	}

	/// <summary>
	/// Scales num by 1000 for each letter above '@'. For num 1.5 and unit "B" (66), the power is
	/// (66 − 64) × 3 = 6, giving 1,500,000. A digit or '@' as the unit clamps the power to 0,
	/// giving a factor of 1.
	/// </summary>
	public static long Num(float num, string unit)
	{
		float unitCode = char.ConvertToUtf32(unit, 0);
		return (long)(num * Mathf.Pow(10f, Mathf.Max(unitCode - 64f, 0f) * 3f));
	}

	/// <summary>
	/// Values under 1000 are returned plainly, so 999 gives "999.0". Otherwise the decimal exponent
	/// is cut into groups of three. For 1,500,000, floor(log10) = 6 and 6 / 3 = 2, so the mantissa
	/// is 1.5 and the letter is code 64 + 2, 'B', giving "1.5B".
	/// </summary>
	public static string Num(long num)
	{
		if (num < 1000L)
		{
			return num.ToString("f1");
		}
		int exponent = Mathf.FloorToInt(Mathf.Log10(num));
		if (exponent > 84)
		{
			return null;
		}
		exponent /= 3;
		float mantissa = num / Mathf.Pow(10f, exponent * 3);
		string unit = char.ConvertFromUtf32(64 + exponent);
		return mantissa.ToString("0.0") + unit;
	}

	/// <summary>
	/// Normalizes a notation string for display. Spaces are removed, and a string with no unit
	/// letter is just reformatted. A unit mantissa below 1 moves down one letter, so "0.5B" becomes
	/// "500.0A". The '@' letter is dropped from the output.
	/// </summary>
	public static string CorrectForm(string str)
	{
		str = str.Replace(" ", string.Empty);
		string unit = str.Substring(str.Length - 1, 1);
		int unitCode = char.ConvertToUtf32(unit, 0);
		if (unitCode < 64)
		{
			return Convert.ToSingle(str).ToString("0.0");
		}
		float mantissa = Convert.ToSingle(str.Substring(0, str.Length - 1));
		if (unitCode != 64 && mantissa < 1f)
		{
			mantissa *= 1000f;
			unit = char.ConvertFromUtf32(Mathf.Max(64, unitCode - 1));
		}
		return unit != "@" ? mantissa.ToString("0.0") + unit : mantissa.ToString("0.0");
	}

	/// <summary>
	/// True when the last character is below '@' (a digit or '.'), which means the string has no
	/// unit letter.
	/// </summary>
	public static bool IsIntNum(string str)
	{
		string last = str.Substring(str.Length - 1, 1);
		int code = char.ConvertToUtf32(last, 0);
		return code < 64;
	}

	public static float NumStr(string str)
	{
		return !GameGlobal.IsIntNum(str) ? Convert.ToSingle(str.Substring(0, str.Length - 1)) : Convert.ToSingle(str);
	}

	public static string Num_Str(string str)
	{
		return !GameGlobal.IsIntNum(str) ? Convert.ToSingle(str.Substring(0, str.Length - 1)).ToString("f1") : Convert.ToSingle(str).ToString("f1");
	}

	public static string UnitStr(string str)
	{
		return !GameGlobal.IsIntNum(str) ? str.Substring(str.Length - 1, 1) : string.Empty;
	}

	/// <summary>
	/// Adds cost to the value held as num and unit, in place. Cost is first scaled to num's unit:
	/// with unit "B" and cost "500A", 500 × 10^(3 × (65 − 66)) = 0.5, so 2.0B becomes 2.5B. The sum
	/// is then split into groups of three digits. C# division truncates toward zero, so a sum such
	/// as 0.5 gives group 0; the sum is then multiplied by 1000 and moved down one letter, never
	/// below '@'. A zero sum sets the unit to '@'.
	/// </summary>
	public static void Num_Addition(ref float num, ref string unit, string cost)
	{
		int unitCode = char.ConvertToUtf32(unit, 0);
		string costUnit = cost.Substring(cost.Length - 1, 1);
		int costCode = char.ConvertToUtf32(costUnit, 0);
		float costMantissa = 0f;
		if (costCode < 64)
		{
			costCode = 64;
			costMantissa = Convert.ToSingle(cost);
		}
		else
		{
			costMantissa = Convert.ToSingle(cost.Substring(0, cost.Length - 1));
		}
		costMantissa *= Mathf.Pow(10f, 3 * (costCode - unitCode));
		num += costMantissa;
		if (num == 0f)
		{
			unit = "@";
			return;
		}
		int group = Mathf.FloorToInt(Mathf.Log10(num));
		group /= 3;
		num /= Mathf.Pow(10f, group * 3);
		if (num < 1f)
		{
			num *= 1000f;
			unit = char.ConvertFromUtf32(Mathf.Max(64, unitCode + group - 1));
		}
		else
		{
			unit = char.ConvertFromUtf32(Mathf.Max(64, unitCode + group));
		}
	}

	/// <summary>
	/// Multiplies in place and regroups only when the product has a nonzero decimal exponent. For
	/// 2.0A × 600 = 1200, the exponent 3 gives group 1, so the result is 1.2B. Exponents 1 and 2
	/// truncate to group 0 and change nothing.
	/// </summary>
	public static void Num_Multiply(ref float num, ref string unit, float times)
	{
		int unitCode = char.ConvertToUtf32(unit, 0);
		num *= times;
		int exponent = Mathf.FloorToInt(Mathf.Log10(num));
		if (exponent != 0 && exponent <= 84)
		{
			exponent /= 3;
			num /= Mathf.Pow(10f, exponent * 3);
			unit = char.ConvertFromUtf32(Mathf.Max(64, unitCode + exponent));
		}
	}

	/// <summary>
	/// String form of the in-place addition: "1.5B" + "600A" scales 600 to 0.6 in 'B' and returns
	/// "2.1B". A zero sum returns "0".
	/// </summary>
	public static string Num_Addition(string str_1, string str_2)
	{
		string unit_1 = !GameGlobal.IsIntNum(str_1) ? str_1.Substring(str_1.Length - 1, 1) : "@";
		float mantissa_1 = !GameGlobal.IsIntNum(str_1) ? Convert.ToSingle(str_1.Substring(0, str_1.Length - 1)) : Convert.ToSingle(str_1);
		int code_1 = char.ConvertToUtf32(unit_1, 0);
		string unit_2 = !GameGlobal.IsIntNum(str_2) ? str_2.Substring(str_2.Length - 1, 1) : "@";
		float mantissa_2 = !GameGlobal.IsIntNum(str_2) ? Convert.ToSingle(str_2.Substring(0, str_2.Length - 1)) : Convert.ToSingle(str_2);
		int code_2 = char.ConvertToUtf32(unit_2, 0);
		mantissa_2 *= Mathf.Pow(10f, 3 * (code_2 - code_1));
		mantissa_1 += mantissa_2;
		if (mantissa_1 == 0f)
		{
			return "0";
		}
		int group = Mathf.FloorToInt(Mathf.Log10(mantissa_1));
		group /= 3;
		mantissa_1 /= Mathf.Pow(10f, group * 3);
		if (mantissa_1 < 1f)
		{
			mantissa_1 *= 1000f;
			unit_1 = char.ConvertFromUtf32(Mathf.Max(64, code_1 + group - 1));
		}
		else
		{
			unit_1 = char.ConvertFromUtf32(Mathf.Max(64, code_1 + group));
		}
		// mantissa_1.ToString() is unformatted here, so the mantissa can carry many decimals. That
		// differs from the "f1"/"0.0" formatting used elsewhere.
		return unit_1 != "@" ? mantissa_1.ToString() + unit_1 : mantissa_1.ToString();
	}

	/// <summary>
	/// A product below 1 steps down one letter if there is one, so "2.0A" × 0.25 gives "500.0". A
	/// product above 1000 is regrouped, so "3.0A" × 500 = 1500A gives "1.5B". A mantissa of exactly
	/// 1000 is kept as is.
	/// </summary>
	public static string Num_Multiply(string str, float times)
	{
		string unit = !GameGlobal.IsIntNum(str) ? str.Substring(str.Length - 1, 1) : "@";
		float mantissa = !GameGlobal.IsIntNum(str) ? Convert.ToSingle(str.Substring(0, str.Length - 1)) : Convert.ToSingle(str);
		int unitCode = char.ConvertToUtf32(unit, 0);
		mantissa *= times;
		if (mantissa < 1f)
		{
			if (unitCode > 64)
			{
				mantissa *= 1000f;
				unitCode--;
				unit = char.ConvertFromUtf32(unitCode);
			}
		}
		else if (mantissa > 1000f)
		{
			int group = Mathf.FloorToInt(Mathf.Log10(mantissa));
			group /= 3;
			mantissa /= Mathf.Pow(10f, group * 3);
			unit = char.ConvertFromUtf32(unitCode + group);
		}
		return unit != "@" ? mantissa.ToString("f1") + unit : mantissa.ToString("f1");
	}

	/// <summary>
	/// When num_1 is strictly greater, the quotient keeps a unit letter: "3.0B" / "1.5A" gives 2.0
	/// with letter 66 − 65 + 64 = 'A', so "2.0A". Otherwise a plain unformatted ratio is returned:
	/// "1.0A" / "2.0B" gives 0.5 × 10^-3 = 0.0005. ShowCityHP relies on this second form to get a
	/// fill fraction.
	/// </summary>
	public static string Num_Division(string num_1, string num_2)
	{
		string unit_1 = !GameGlobal.IsIntNum(num_1) ? num_1.Substring(num_1.Length - 1, 1) : "@";
		float mantissa_1 = !GameGlobal.IsIntNum(num_1) ? Convert.ToSingle(num_1.Substring(0, num_1.Length - 1)) : Convert.ToSingle(num_1);
		int code_1 = char.ConvertToUtf32(unit_1, 0);
		string unit_2 = !GameGlobal.IsIntNum(num_2) ? num_2.Substring(num_2.Length - 1, 1) : "@";
		float mantissa_2 = !GameGlobal.IsIntNum(num_2) ? Convert.ToSingle(num_2.Substring(0, num_2.Length - 1)) : Convert.ToSingle(num_2);
		int code_2 = char.ConvertToUtf32(unit_2, 0);
		string result = string.Empty;
		if (GameGlobal.NumCompareTo(num_1, num_2, false))
		{
			result = (mantissa_1 / mantissa_2).ToString("f1") + char.ConvertFromUtf32(code_1 - code_2 + 64);
		}
		else
		{
			result = (mantissa_1 / mantissa_2 * Mathf.Pow(10f, 3 * (code_1 - code_2))).ToString();
		}
		return result;
	}

	/// <summary>
	/// A leading '-' selects subtraction. If the balance is smaller than the amount, an error is
	/// logged and a new zero tool is returned; callers that assign the result then hold zero.
	/// Otherwise num_1 itself is changed through Jian/Jia and returned.
	/// </summary>
	public static MoneyTool MoneyTool_JiaOrJian(MoneyTool num_1, string num_2)
	{
		if (num_2.Substring(0, 1) == "-")
		{
			num_2 = num_2.Substring(1, num_2.Length - 1);
			if (!GameGlobal.NumCompareTo(num_1.GetMoney(), num_2, true))
			{
				UnityEngine.Debug.LogError("NotEnough");
				return new MoneyTool("0.0", string.Empty);
			}
			string num = GameGlobal.Num_Str(num_2);
			string unit = GameGlobal.UnitStr(num_2);
			num_1.Jian(num, unit);
		}
		else
		{
			string num = GameGlobal.Num_Str(num_2);
			string unit = GameGlobal.UnitStr(num_2);
			num_1.Jia(num, unit);
		}
		return num_1;
	}

	/// <summary>
	/// Same flow as MoneyTool_JiaOrJian, but it starts from a new tool built from num_1, with its
	/// mantissa at three decimals. An empty string on either side is treated as "0".
	/// </summary>
	public static MoneyTool MoneyTool_Add(string num_1, string num_2)
	{
		num_1 = num_1 != string.Empty ? num_1 : "0";
		num_2 = num_2 != string.Empty ? num_2 : "0";
		string num = GameGlobal.NumStr(num_1).ToString("f3");
		string unit = GameGlobal.UnitStr(num_1);
		MoneyTool money = new MoneyTool(num, unit);
		if (num_2.Substring(0, 1) == "-")
		{
			num_2 = num_2.Substring(1, num_2.Length - 1);
			if (!GameGlobal.NumCompareTo(num_1, num_2, true))
			{
				UnityEngine.Debug.LogError("NotEnough");
				return new MoneyTool("0.0", string.Empty);
			}
			string num2 = GameGlobal.Num_Str(num_2);
			string unit2 = GameGlobal.UnitStr(num_2);
			money.Jian(num2, unit2);
		}
		else
		{
			string num2 = GameGlobal.Num_Str(num_2);
			string unit2 = GameGlobal.UnitStr(num_2);
			money.Jia(num2, unit2);
		}
		return money;
	}

	/// <summary>
	/// Splits a notation string into a one-decimal mantissa and its unit letter, or an empty unit
	/// when there is none.
	/// </summary>
	public static MoneyTool Money_Tool(string num)
	{
		string mantissa = GameGlobal.Num_Str(num);
		string unit = GameGlobal.UnitStr(num);
		return new MoneyTool(mantissa, unit);
	}

	/// <summary>
	/// Replaces cur's list entries with other's. cur is a by-value parameter, so a tool created
	/// here for a null cur does not reach the caller.
	/// </summary>
	public static void MoneyTool_Copy(MoneyTool cur, MoneyTool other)
	{
		if (cur == null)
		{
			cur = new MoneyTool("0.0", string.Empty);
		}
		cur.MoneyList.Clear();
		cur.MoneyList.AddRange(other.MoneyList);
	}

	/// <summary>
	/// Returns cur ≥ cost, or cur &gt; cost when CanEqual is false. A cur mantissa below 1 is
	/// scaled by 1000 and its code lowered by one. Because of that, any unitless cur below 1,
	/// including "0.0", gets code 63. Compared with "0.0" (code 64) it then returns false, so
	/// callers' `!NumCompareTo(x, "0.0")` means "x is below 1". A leading '-' is stripped from cost
	/// only. When the unit codes differ, the codes alone decide: "2.0B" against "900A" is true.
	/// </summary>
	public static bool NumCompareTo(string cur, string cost, bool CanEqual = true)
	{
		float curMantissa = 0f;
		string curUnit = cur.Substring(cur.Length - 1, 1);
		if (curUnit.ToCharArray()[0] < '@')
		{
			curMantissa = Convert.ToSingle(cur);
			curUnit = "@";
		}
		else
		{
			curMantissa = Convert.ToSingle(cur.Substring(0, cur.Length - 1));
		}
		int curCode = char.ConvertToUtf32(curUnit, 0);
		if (curMantissa < 1f)
		{
			curMantissa *= 1000f;
			curCode--;
		}
		float costMantissa = 0f;
		string costUnit = cost.Substring(cost.Length - 1, 1);
		if (cost.Substring(0, 1) == "-")
		{
			cost = cost.Substring(1, cost.Length - 1);
		}
		if (costUnit.ToCharArray()[0] < '@')
		{
			costMantissa = Convert.ToSingle(cost);
			costUnit = "@";
		}
		else
		{
			costMantissa = Convert.ToSingle(cost.Substring(0, cost.Length - 1));
		}
		int costCode = char.ConvertToUtf32(costUnit, 0);
		if (costCode - curCode == 0 || (costCode < 64 && curCode < 64))
		{
			return !CanEqual ? costMantissa < curMantissa : costMantissa <= curMantissa;
		}
		return costCode - curCode < 0;
	}

	/// <summary>
	/// Maps shop IDs 1–4 to a price and an amount of the third currency; ID 2 gives 8 and 100. Any
	/// other ID leaves both at 0 but still runs every step. The currency is credited first, then
	/// the analytics events are queued and sent, and then the AnySDK charge event is raised with
	/// the same figures.
	/// </summary>
	public static void CostRMB(int ShopDefID)
	{
		int currencyAmount = 0;
		int virtualCurrencyAmount = 0;
		switch (ShopDefID)
		{
		case 1:
			currencyAmount = 1;
			virtualCurrencyAmount = 10;
			break;
		case 2:
			currencyAmount = 8;
			virtualCurrencyAmount = 100;
			break;
		case 3:
			currencyAmount = 66;
			virtualCurrencyAmount = 1000;
			break;
		case 4:
			currencyAmount = 233;
			virtualCurrencyAmount = 10000;
			break;
		}
		GameGlobal.ChangeMoney_3(GameGlobal.Num(virtualCurrencyAmount));
		GameDataSave.Instance.AddEvent(GameGlobal.GameName, "CostRMB", currencyAmount);
		GameDataSave.Instance.AddEvent(GameGlobal.GameName, "RMB_" + ShopDefID, 1);
		Global.Send(GameDataSave.Instance.PK_Analytics, true);
		Dictionary<string, string> Dic = new Dictionary<string, string>();
		Dic["Order_Id"] = ShopDefID.ToString();
		Dic["Product_Name"] = "RMB_" + ShopDefID;
		Dic["Currency_Amount"] = currencyAmount.ToString();
		Dic["Currency_Type"] = "CNY";
		Dic["Payment_Type"] = "ZFB";
		Dic["Virtual_Currency_Amount"] = virtualCurrencyAmount.ToString();
		GameDataSave.Instance.Params["Product_Name"] = "RMB_" + ShopDefID;
		GameDataSave.Instance.Params["Currency_Amount"] = currencyAmount.ToString();
		GameDataSave.Instance.Params["Virtual_Currency_Amount"] = virtualCurrencyAmount.ToString();
		AnySDKParam param = new AnySDKParam(Dic);
		AnySDKAnalytics.getInstance().callFuncWithParam("OnChargeOnlySuccess", param);
	}

	/// <summary>
	/// IsSupply is not read. An unaffordable deduction leaves the balance at zero (see
	/// MoneyTool_JiaOrJian). The label is refreshed before Mc_1 runs, so handlers see the new text.
	/// </summary>
	public static void ChangeMoney_1(string cost, bool IsSupply = false)
	{
		GameGlobal.curPlayer.CurMoney_1 = GameGlobal.MoneyTool_JiaOrJian(GameGlobal.curPlayer.CurMoney_1, cost);
		ResourceCtrl.Instance.Money_1.text = GameGlobal.CorrectForm(GameGlobal.curPlayer.CurMoney_1.GetMoney());
		if (GameGlobal.Mc_1 != null)
		{
			GameGlobal.Mc_1();
		}
	}

	public static void ChangeMoney_2(string cost)
	{
		GameGlobal.curPlayer.CurMoney_2 = GameGlobal.MoneyTool_JiaOrJian(GameGlobal.curPlayer.CurMoney_2, cost);
		ResourceCtrl.Instance.Money_2.text = GameGlobal.CorrectForm(GameGlobal.curPlayer.CurMoney_2.GetMoney());
		if (GameGlobal.Mc_2 != null)
		{
			GameGlobal.Mc_2();
		}
	}

	public static void ChangeMoney_3(string cost)
	{
		GameGlobal.curPlayer.CurMoney_3 = GameGlobal.MoneyTool_JiaOrJian(GameGlobal.curPlayer.CurMoney_3, cost);
		ResourceCtrl.Instance.Money_3.text = GameGlobal.CorrectForm(GameGlobal.curPlayer.CurMoney_3.GetMoney());
		if (GameGlobal.Mc_3 != null)
		{
			GameGlobal.Mc_3();
		}
	}

	/// <summary>
	/// The cap is a base of 1000 plus every per-type bonus, clamped at 0 and scaled by
	/// SoliderMaxNum_Plus. With bonuses 200 and 300 and a plus of 0.2, the cap is 1500 × 1.2 =
	/// 1800, and the prefab cap is 1800 / 1000 + 10 = 11. Saving happens only once a save already
	/// exists.
	/// </summary>
	public static void ChangeSoldierNumMx(int num, int typeId)
	{
		GameGlobal.curPlayer.SoldierNumAdd[typeId] = num;
		int total = 1000;
		for (int i = 0; i < GameGlobal.curPlayer.SoldierNumAdd.Length; i++)
		{
			total += GameGlobal.curPlayer.SoldierNumAdd[i];
		}
		GameGlobal.curPlayer.MaxSoldierNum = (int)(Mathf.Max(0, total) * (1f + GameGlobal.curPlayer.SoliderMaxNum_Plus));
		GameGlobal.curPlayer.MaxSoldierPrefabNum = GameGlobal.curPlayer.MaxSoldierNum / 1000 + 10;
		ResourceCtrl.Instance.SoldierEnduring(0f, false);
		ResourceCtrl.Instance.SoldierNumTxt();
		if (!PlayerPrefs.HasKey("PlayerData"))
		{
			return;
		}
		GameGlobal.SetPrefs();
	}

	/// <summary>
	/// Gains are ignored when the count is already at the maximum.
	/// </summary>
	public static void ChangeCurSoldierNum(int num)
	{
		if (num > 0 && GameGlobal.curPlayer.CurSoldierNum == GameGlobal.curPlayer.MaxSoldierNum)
		{
			return;
		}
		if (num < 0)
		{
			// Losses are scaled up by casualty_plus and reduced by DeadNum_Reduce. CurArmorDefend
			// then absorbs part of the loss, and Mathf.Min with 0 keeps a loss from turning into a
			// gain.
			num *= 1 + GameGlobal.curPlayer.casualty_plus;
			num = (int)(num * (1f - GameGlobal.curPlayer.DeadNum_Reduce));
			num = Mathf.Min(0, GameGlobal.curPlayer.CurArmorDefend + num);
		}
		GameGlobal.curPlayer.CurSoldierNum += num;
		// Keeps the count within 0 and MaxSoldierNum.
		GameGlobal.curPlayer.CurSoldierNum = Mathf.Min(Mathf.Max(0, GameGlobal.curPlayer.CurSoldierNum), GameGlobal.curPlayer.MaxSoldierNum);
		ResourceCtrl.Instance.SoldierEnduring(0f, num > 0);
		ResourceCtrl.Instance.CurSoliderNum.text = GameGlobal.curPlayer.CurSoldierNum + "/[00ff00]" + GameGlobal.curPlayer.MaxSoldierNum + "[-]";
		// A change of zero also takes this else branch, so it runs DelteSoldierPrefab.
		if (num > 0)
		{
			GameGlobal.InsertSoldierPrefab();
		}
		else
		{
			GameGlobal.DelteSoldierPrefab();
		}
		if (!PlayerPrefs.HasKey("PlayerData"))
		{
			return;
		}
		GameGlobal.SetPrefs();
	}

	/// <summary>
	/// One prefab per 100 soldiers up to 1000, then one per further 1000. So 750 gives 7 and 2500
	/// gives (1500 / 1000) + 10 = 11.
	/// </summary>
	public static int GetSoldierPrefabNum()
	{
		return GameGlobal.curPlayer.CurSoldierNum <= 1000 ? GameGlobal.curPlayer.CurSoldierNum / 100 : (GameGlobal.curPlayer.CurSoldierNum - 1000) / 1000 + 10;
	}

	/// <summary>
	/// Inverse of GetSoldierPrefabNum: 7 prefabs cover 700 soldiers, and 11 cover 1000 + 1000 =
	/// 2000.
	/// </summary>
	public static int GetPrefabSuitSoliderNum()
	{
		return GameGlobal.curPlayer.SoldlierPrefabIDs.Count <= 10 ? GameGlobal.curPlayer.SoldlierPrefabIDs.Count * 100 : 1000 + (GameGlobal.curPlayer.SoldlierPrefabIDs.Count - 10) * 1000;
	}

	/// <summary>
	/// Fills keys 0–9 with empty slots (id 0, level 0), but only when the map is empty and
	/// CurCartoonID is 0.
	/// </summary>
	public static void ResetSoldierPrefabs()
	{
		if (GameGlobal.curPlayer.SoldlierPrefabIDs.Count != 0 || GameGlobal.curPlayer.CurCartoonID != 0)
		{
			return;
		}
		for (int i = 0; i < 10; i++)
		{
			Config.SoldierData soldierData = new Config.SoldierData();
			soldierData.id = 0;
			soldierData.level = 0;
			GameGlobal.curPlayer.SoldlierPrefabIDs.Add(i, soldierData);
		}
	}

	/// <summary>
	/// Appends slots at keys Count, Count + 1 and so on, which assumes the keys run from 0 without
	/// gaps. Each group of five keys belongs to one id, and the slots in a group need levels 1, 3,
	/// 5, 7 and 10 above (id − 1) × 10. For key 7: id 2, slot 3, required level 10 + 5 = 15. If
	/// CurSoldierLevel is at least 15 the slot gets id 2 and level 3; otherwise it is left empty.
	/// </summary>
	public static void InsertSoldierPrefab()
	{
		if (GameGlobal.GetSoldierPrefabNum() <= GameGlobal.curPlayer.SoldlierPrefabIDs.Count)
		{
			return;
		}
		int toAdd = GameGlobal.GetSoldierPrefabNum() - GameGlobal.curPlayer.SoldlierPrefabIDs.Count;
		if (toAdd == 0)
		{
			return;
		}
		int count = GameGlobal.curPlayer.SoldlierPrefabIDs.Count;
		int id = 0;
		int slot = 0;
		int needLevel = 0;
		for (int i = 0; i < toAdd; i++)
		{
			Config.SoldierData soldierData = new Config.SoldierData();
			id = (count + i) / 5 + 1;
			// The slot's position in its group of 5, from 1.
			slot = (count + i) % 5 + 1;
			int slotLevel = slot != 5 ? slot * 2 - 1 : 10;
			needLevel = (id - 1) * 10 + slotLevel;
			if (needLevel > GameGlobal.curPlayer.CurSoldierLevel)
			{
				soldierData.id = 0;
				soldierData.level = 0;
			}
			else
			{
				soldierData.id = id;
				soldierData.level = Mathf.Min(slot, 5);
			}
			GameGlobal.curPlayer.SoldlierPrefabIDs.Add(count + i, soldierData);
			GameGlobal.curPlayer.HasRefrehPrefab = false;
		}
	}

	/// <summary>
	/// Places one soldier's prefab at key (id − 1) × 5 + slot. The slot is level / 2, or 4 for a
	/// multiple of 10. So levels 1, 3, 5, 7 and 10 map to slots 0–4, and level 7 of id 2 goes to
	/// key 8 with stored level 4. An existing entry is replaced. A new key is added only if it lies
	/// within the current prefab count.
	/// </summary>
	public static void InsertSoldierPrefab(Config.SoldierData curSoldierData)
	{
		Config.SoldierData soldierData = new Config.SoldierData();
		int firstKey = (curSoldierData.id - 1) * 5;
		int slot = curSoldierData.level % 10 != 0 ? curSoldierData.level / 2 : 4;
		if (GameGlobal.curPlayer.SoldlierPrefabIDs.ContainsKey(firstKey + slot))
		{
			if (GameGlobal.curPlayer.SoldlierPrefabIDs[firstKey + slot].level == curSoldierData.level)
			{
				return;
			}
			GameGlobal.curPlayer.SoldlierPrefabIDs.Remove(firstKey + slot);
		}
		else if (firstKey + slot > GameGlobal.GetSoldierPrefabNum() - 1)
		{
			return;
		}
		soldierData.id = curSoldierData.id;
		soldierData.level = slot + 1;
		GameGlobal.curPlayer.SoldlierPrefabIDs.Add(firstKey + slot, soldierData);
		GameGlobal.curPlayer.HasRefrehPrefab = false;
	}

	/// <summary>
	/// Removes prefabs, always from the highest key, while the soldier count is below what the
	/// prefabs cover. Above 1000 it removes one per 1000 of shortfall, otherwise one per 100. For
	/// 10 prefabs (1000) and 650 soldiers, it removes (350 / 100) = 3, keys 9, 8 and 7. A missing
	/// top key is logged and skipped.
	/// </summary>
	public static void DelteSoldierPrefab()
	{
		if (GameGlobal.curPlayer.CurSoldierNum >= GameGlobal.GetPrefabSuitSoliderNum())
		{
			return;
		}
		int toRemove = GameGlobal.GetPrefabSuitSoliderNum() > 1000 ? (GameGlobal.GetPrefabSuitSoliderNum() - GameGlobal.curPlayer.CurSoldierNum) / 1000 : (GameGlobal.GetPrefabSuitSoliderNum() - GameGlobal.curPlayer.CurSoldierNum) / 100;
		if (toRemove == 0)
		{
			return;
		}
		for (int i = 0; i < toRemove; i++)
		{
			int lastKey = GameGlobal.curPlayer.SoldlierPrefabIDs.Count - 1;
			if (!GameGlobal.curPlayer.SoldlierPrefabIDs.ContainsKey(GameGlobal.curPlayer.SoldlierPrefabIDs.Count - 1))
			{
				UnityEngine.Debug.LogError("continue-------------- " + toRemove + " " + lastKey);
			}
			else
			{
				GameGlobal.curPlayer.SoldlierPrefabIDs.Remove(GameGlobal.curPlayer.SoldlierPrefabIDs.Count - 1);
			}
		}
		GameGlobal.curPlayer.HasRefrehPrefab = false;
	}

	/// <summary>
	/// Shows the city name, the city-subcity counter with SubCityID counted from 1, and a round
	/// label from ReBornCount.
	/// </summary>
	public static void ShowCityName()
	{
		if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
		{
			return;
		}
		CityDef cityDef = CityParser.Infos[GameGlobal.curPlayer.CityID];
		GameCtrl.Instance.CityName.text = cityDef.CityName;
		GameCtrl.Instance.CityCount.text = GameGlobal.curPlayer.CityID + "-" + (GameGlobal.curPlayer.SubCityID + 1);
		GameCtrl.Instance.ReBornCount.text = "第 " + GameGlobal.curPlayer.ReBornCount + " 轮";
	}

	/// <summary>
	/// Clamps the current HP to the maximum first, so the division takes its plain-ratio branch and
	/// the result parses as a fill fraction between 0 and 1.
	/// </summary>
	public static void ShowCityHP()
	{
		if (GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), GameGlobal.curPlayer.CityHP.GetMoney(), true))
		{
			GameGlobal.MoneyTool_Copy(GameGlobal.curPlayer.CurCityHP, GameGlobal.curPlayer.CityHP);
		}
		string ratio = GameGlobal.Num_Division(GameGlobal.curPlayer.CurCityHP.GetMoney(), GameGlobal.curPlayer.CityHP.GetMoney());
		GameCtrl.Instance.CityHP.fillAmount = Convert.ToSingle(ratio);
	}

	/// <summary>
	/// Rebuilds the maximum HP string from the sub-city's HP value and its HP_Str, with spaces and
	/// '0' characters removed. Current HP is refilled only when it is below 1 (see NumCompareTo).
	/// </summary>
	public static void ResetCityHp()
	{
		if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
		{
			return;
		}
		CityDef cityDef = CityParser.Infos[GameGlobal.curPlayer.CityID];
		string hp = cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].HP.ToString() + cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].HP_Str.Replace(" ", string.Empty).Replace("0", string.Empty);
		GameGlobal.curPlayer.CityHP = GameGlobal.Money_Tool(hp);
		if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), "0.0", true))
		{
			GameGlobal.MoneyTool_Copy(GameGlobal.curPlayer.CurCityHP, GameGlobal.curPlayer.CityHP);
		}
	}

	/// <summary>
	/// Victory is checked before this hit is applied. A killing blow only sets HP to 0, and the
	/// reward, the advance and the HP reset happen on the next call. num's sign is passed on to
	/// MoneyTool_JiaOrJian; it is stripped only for display and for the comparison.
	/// </summary>
	public static void DelteCityHP(string num, bool IsAttackCity = false, bool IsCritical = false)
	{
		if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CityHP.GetMoney(), "0.0", true))
		{
			return;
		}
		int cityID = GameGlobal.curPlayer.CityID;
		if (GameGlobal.IsVictory(cityID))
		{
			if (!CityParser.Infos.ContainsKey(cityID))
			{
				return;
			}
			CityDef cityDef = CityParser.Infos[cityID];
			long award = (long)(cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].AddMoney_1 * GameGlobal.curPlayer.HeroPlus_MisAward);
			GameGlobal.ChangeMoney_1(GameGlobal.Num(award), false);
			GameCtrl.Instance.InitCoinPar();
			if (!GameGlobal.curPlayer.Hero_Plus_sd)
			{
				GameGlobal.ChangeCurSoldierNum(-(int)cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].DeadNum);
			}
			float delte_percent = GameGlobal.curPlayer.delte_percent;
			// On the last sub-city the player moves on to the next city, the city award is rolled,
			// and each durability loss is rolled.
			if (GameGlobal.curPlayer.SubCityID >= cityDef.CityInfoList.Count - 1)
			{
				GameGlobal.curPlayer.CityID++;
				GameGlobal.curPlayer.SubCityID = 0;
				GameGlobal.GetCityAward(cityDef);
				if (GameGlobal.RunRandom(delte_percent) && !GameGlobal.curPlayer.Hero_Plus_we)
				{
					ResourceCtrl.Instance.WeaponEnduring(-1f);
				}
				if (GameGlobal.RunRandom(delte_percent) && !GameGlobal.curPlayer.Hero_Plus_food)
				{
					ResourceCtrl.Instance.FoodEnduring(-1f);
				}
				if (GameGlobal.RunRandom(delte_percent))
				{
					ResourceCtrl.Instance.ArmorEnduring(-1f);
				}
			}
			else
			{
				// Before the last sub-city, durability losses are rolled only for city IDs above
				// 100.
				if (GameGlobal.curPlayer.CityID > 100)
				{
					if (GameGlobal.RunRandom(delte_percent) && !GameGlobal.curPlayer.Hero_Plus_we)
					{
						ResourceCtrl.Instance.WeaponEnduring(-1f);
					}
					if (GameGlobal.RunRandom(delte_percent) && !GameGlobal.curPlayer.Hero_Plus_food)
					{
						ResourceCtrl.Instance.FoodEnduring(-1f);
					}
					if (GameGlobal.RunRandom(delte_percent))
					{
						ResourceCtrl.Instance.ArmorEnduring(-1f);
					}
				}
				GameGlobal.curPlayer.SubCityID++;
			}
			HeroCtrl.Instance.IsVictory = true;
			GameGlobal.ResetCityHp();
			GameGlobal.curPlayer.Role_State = RoleState.Victory;
		}
		else
		{
			GameGlobal.InitTextDamage(num.Replace("-", string.Empty), IsAttackCity, IsCritical);
			if (GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), num.Replace("-", string.Empty), true))
			{
				GameGlobal.curPlayer.CurCityHP = GameGlobal.MoneyTool_JiaOrJian(GameGlobal.curPlayer.CurCityHP, num);
			}
			else
			{
				GameGlobal.curPlayer.CurCityHP = GameGlobal.Money_Tool("0");
			}
			// Any result below 1 is stored as exactly "0", so IsVictory's below-1 test sees the
			// kill.
			GameGlobal.curPlayer.CurCityHP = !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), "0.0", true) ? GameGlobal.Money_Tool("0") : GameGlobal.curPlayer.CurCityHP;
			GameGlobal.ShowCityHP();
		}
	}

	/// <summary>
	/// Also rebuilds CityHP from the config when it is below 1. The result is true when current HP
	/// is below 1.
	/// </summary>
	public static bool IsVictory(int CityID)
	{
		if (!CityParser.Infos.ContainsKey(CityID))
		{
			return false;
		}
		CityDef cityDef = CityParser.Infos[CityID];
		if (!GameGlobal.NumCompareTo(GameGlobal.curPlayer.CityHP.GetMoney(), "0.0", true))
		{
			string hp = cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].HP.ToString() + cityDef.CityInfoList[GameGlobal.curPlayer.SubCityID].HP_Str.Replace(" ", string.Empty).Replace("0", string.Empty);
			GameGlobal.curPlayer.CityHP = GameGlobal.Money_Tool(hp);
		}
		return !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), "0.0", true);
	}

	/// <summary>
	/// Awards the second currency with a 40% chance. Within that, a further 50% chance awards the
	/// third currency by the same amount, so 20% overall.
	/// </summary>
	public static void GetCityAward(CityDef City_Def)
	{
		int roll = UnityEngine.Random.Range(0, 100);
		if (roll < 40)
		{
			GameGlobal.ChangeMoney_2(GameGlobal.Num((long)(City_Def.AddMoney_2 * GameGlobal.curPlayer.HeroPlus_MisAward)));
			GameCtrl.Instance.InitDiamondPar();
			roll = UnityEngine.Random.Range(0, 100);
			if (roll < 50)
			{
				GameGlobal.ChangeMoney_3(GameGlobal.Num((long)(City_Def.AddMoney_2 * GameGlobal.curPlayer.HeroPlus_MisAward)));
			}
		}
	}

	/// <summary>
	/// City attacks use a fixed point 80 units above FollowPos. Other hits use a random point
	/// within the FloatingTxtPos bounds, which replaces FollowPos. Each text is parented to the
	/// floating-text panel and follows the wall object.
	/// </summary>
	public static void InitTextDamage(string damageGet, bool IsAttackCity = false, bool IsCritical = false)
	{
		GameObject go = null;
		Color c = Color.yellow;
		Vector3 position = Vector3.zero;
		if (IsAttackCity)
		{
			go = UnityEngine.Object.Instantiate(GameGlobal.HUDText_PetAttack) as GameObject;
			position = GameGlobal.FollowPos + new Vector3(0f, 80f, 0f);
		}
		else
		{
			if (IsCritical)
			{
				go = UnityEngine.Object.Instantiate(GameGlobal.HUDText_HeroAttack) as GameObject;
			}
			else
			{
				go = UnityEngine.Object.Instantiate(GameGlobal.HUDText_HeroAttackCritical) as GameObject;
			}
			position = GameGlobal.FollowPos;
			position = new Vector3(UnityEngine.Random.Range(GameGlobal.FloatingTxtPos_X_Min, GameGlobal.FloatingTxtPos_X_Max), UnityEngine.Random.Range(GameGlobal.FloatingTxtPos_Y_Min, GameGlobal.FloatingTxtPos_Y_Max), 0f);
		}
		Common.Helper.Bind(HeroCtrl.Instance.FloatingTxtPanel.transform, go, false);
		go.transform.localScale = Vector3.one;
		HUDText hud = go.GetComponent<HUDText>();
		UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
		follow.target = HeroCtrl.Instance.FloatingTxtWall.transform;
		hud.Add(position, damageGet, c, 0f);
		go = null;
		hud = null;
	}

	/// <summary>
	/// After loading, SetData runs on the new record and then CheckAward applies offline progress.
	/// CheckAward reads curPlayer, so it has to come after the load.
	/// </summary>
	public static void GetPlayPrefs()
	{
		if (!PlayerPrefs.HasKey("PlayerData"))
		{
			return;
		}
		string json = PlayerPrefs.GetString("PlayerData");
		GameGlobal.curPlayer = JsonConvert.DeserializeObject<PlayerData>(json);
		GameGlobal.curPlayer.SetData();
		GameGlobal.CheckAward();
	}

	/// <summary>
	/// GetData runs before serialization so that the JSON holds current values.
	/// </summary>
	public static void SetPrefs()
	{
		GameGlobal.SaveData();
		string value = JsonConvert.SerializeObject(GameGlobal.curPlayer);
		PlayerPrefs.SetString("PlayerData", value);
	}

	public static void SaveData()
	{
		GameGlobal.curPlayer.GetData();
	}

	/// <summary>
	/// Starts from a base set by city tier: below 100 gives "0", 100–299 "200", 300–499 "3.0A",
	/// 500–699 "10.0A" and 700 or more "50.0A". It then adds the AddMoney_2 of every configured
	/// city with an ID below the current one.
	/// </summary>
	public static string ReBornAward()
	{
		int cityID = GameGlobal.curPlayer.CityID;
		string award = string.Empty;
		if (cityID < 100)
		{
			award = "0";
		}
		else if (cityID >= 100 && cityID < 300)
		{
			award = "200";
		}
		else if (cityID >= 300 && cityID < 500)
		{
			award = "3.0A";
		}
		else if (cityID >= 500 && cityID < 700)
		{
			award = "10.0A";
		}
		else if (cityID >= 700)
		{
			award = "50.0A";
		}
		for (int i = 0; i < cityID; i++)
		{
			if (CityParser.Infos.ContainsKey(i))
			{
				CityDef cityDef = CityParser.Infos[i];
				award = GameGlobal.MoneyTool_Add(award, cityDef.AddMoney_2.ToString()).GetMoney();
			}
		}
		return award;
	}

	/// <summary>
	/// Applies progress for the time since LastConnectTime. DPS is AttackPower × 3 × AttakSpeed.
	/// Each task up to CurAutoTask pays floor(seconds / CD) times.
	/// </summary>
	public static void CheckAward()
	{
		TimeSpan timeSpan = DateTime.Now - GameGlobal.LastConnectTime;
		int cityID = 0;
		int subCityID = 0;
		string dps = GameGlobal.Num_Multiply(HeroData.Instance.AttackPower, 3f * HeroData.Instance.AttakSpeed);
		string restTime = timeSpan.TotalSeconds.ToString("f1");
		float seconds = Convert.ToSingle(restTime);
		for (int i = 0; i < GameGlobal.curPlayer.Tasks.Count; i++)
		{
			Config.Task task = GameGlobal.curPlayer.Tasks[i];
			if (task.ID <= GameGlobal.curPlayer.CurAutoTask)
			{
				int count = Mathf.FloorToInt(seconds / task.CD);
				task.AddMoney(count);
			}
		}
		// Time needed to finish the current sub-city, as HP / DPS. If the elapsed time is shorter,
		// the damage of DPS × seconds is applied where the player stands.
		string finishTime = GameGlobal.Num_Division(GameGlobal.curPlayer.CurCityHP.GetMoney(), dps);
		if (!GameGlobal.NumCompareTo(restTime, finishTime, true))
		{
			cityID = GameGlobal.curPlayer.CityID;
			subCityID = GameGlobal.curPlayer.SubCityID;
			GameGlobal.CheckCItyID(cityID, subCityID);
			dps = GameGlobal.Num_Multiply(HeroData.Instance.AttackPower, 3f * HeroData.Instance.AttakSpeed);
			string damage = GameGlobal.Num_Multiply(dps, seconds);
			GameGlobal.curPlayer.CurCityHP = !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), damage, true) ? GameGlobal.Money_Tool("0") : GameGlobal.MoneyTool_JiaOrJian(GameGlobal.curPlayer.CurCityHP, "-" + damage);
		}
		else
		{
			// Otherwise that time is spent, and `seconds` is rebuilt from the notation string.
			// Num(1, letter) gives 1000 for 'A', and 1 for a digit.
			restTime = GameGlobal.MoneyTool_Add(restTime, "-" + finishTime).GetMoney();
			seconds = GameGlobal.NumStr(restTime) * GameGlobal.Num(1f, restTime.Substring(restTime.Length - 1, 1));
			if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
			{
				UnityEngine.Debug.LogError("!CityParser.Infos.ContainsKey (GameGlobal.CityID)");
			}
			else
			{
				CityDef cityDef = CityParser.Infos[GameGlobal.curPlayer.CityID];
				// Walks the remaining sub-cities of this city and then of later cities, three per
				// city. Each costs its clear time plus 1.5 seconds. The first one the remaining
				// time cannot cover becomes the new position, and its HP is reduced by the
				// leftover damage.
				for (int j = GameGlobal.curPlayer.SubCityID + 1; j < 3; j++)
				{
					string hp = cityDef.CityInfoList[j].HP.ToString("f1") + cityDef.CityInfoList[j].HP_Str.Replace(" ", string.Empty).Replace("0", string.Empty);
					string clearTime = GameGlobal.Num_Division(hp, dps);
					string stepTime = GameGlobal.MoneyTool_Add(clearTime, "1.5").GetMoney();
					if (!GameGlobal.NumCompareTo(restTime, stepTime, true))
					{
						cityID = GameGlobal.curPlayer.CityID;
						subCityID = j;
						GameGlobal.CheckCItyID(cityID, subCityID);
						dps = GameGlobal.Num_Multiply(HeroData.Instance.AttackPower, 3f * HeroData.Instance.AttakSpeed);
						string damage = GameGlobal.Num_Multiply(dps, seconds);
						GameGlobal.curPlayer.CurCityHP = !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), damage, true) ? GameGlobal.Money_Tool("0") : GameGlobal.MoneyTool_Add(hp, "-" + damage);
						GameGlobal.CheckCItyID(cityID, subCityID);
						return;
					}
					restTime = GameGlobal.MoneyTool_Add(restTime, "-" + stepTime).GetMoney();
					seconds = GameGlobal.NumStr(restTime) * GameGlobal.Num(1f, restTime.Substring(restTime.Length - 1, 1));
				}
				for (int k = GameGlobal.curPlayer.CityID + 1; k < CityParser.Infos.Count; k++)
				{
					cityDef = CityParser.Infos[k];
					for (int l = 0; l < 3; l++)
					{
						string hp = cityDef.CityInfoList[l].HP.ToString("f1") + cityDef.CityInfoList[l].HP_Str.Replace(" ", string.Empty).Replace("0", string.Empty);
						string clearTime = GameGlobal.Num_Division(hp, dps);
						string stepTime = GameGlobal.MoneyTool_Add(clearTime, "1.5").GetMoney();
						if (!GameGlobal.NumCompareTo(restTime, stepTime, true))
						{
							cityID = k;
							subCityID = l;
							dps = GameGlobal.Num_Multiply(HeroData.Instance.AttackPower, 3f * HeroData.Instance.AttakSpeed);
							string damage = GameGlobal.Num_Multiply(dps, seconds);
							GameGlobal.curPlayer.CurCityHP = !GameGlobal.NumCompareTo(GameGlobal.curPlayer.CurCityHP.GetMoney(), damage, true) ? GameGlobal.Money_Tool("0") : GameGlobal.MoneyTool_Add(hp, "-" + damage);
							GameGlobal.CheckCItyID(cityID, subCityID);
							return;
						}
						restTime = GameGlobal.MoneyTool_Add(restTime, "-" + stepTime).GetMoney();
						seconds = GameGlobal.NumStr(restTime) * GameGlobal.Num(1f, restTime.Substring(restTime.Length - 1, 1));
					}
				}
			}
		}
	}

	/// <summary>
	/// Settles all sub-cities from the current position up to, but not including, (CityID,
	/// SubCityID). For each it adds DeadNum and pays half of AddMoney_1 scaled by
	/// HeroPlus_MisAward, and every fully passed city also rolls GetCityAward. Starting at city 5,
	/// sub-city 1, with target 6/2: it clears 5/1, 5/2, 6/0 and 6/1, so clearedCount is 4.
	/// </summary>
	public static void CheckCItyID(int CityID, int SubCityID)
	{
		if (GameGlobal.curPlayer.CityID >= CityParser.Infos.Count || GameGlobal.curPlayer.SubCityID >= 3)
		{
			return;
		}
		// The start sub-city is saved before SubCityID is overwritten, because the loops below
		// need it. curPlayer.CityID is updated only after the loops, so `i == curPlayer.CityID`
		// still marks the starting city.
		int startSubCityID = GameGlobal.curPlayer.SubCityID;
		GameGlobal.curPlayer.SubCityID = SubCityID;
		if (!CityParser.Infos.ContainsKey(GameGlobal.curPlayer.CityID))
		{
			UnityEngine.Debug.LogError("!CityParser.Infos.ContainsKey (GameGlobal.CityID)");
		}
		else
		{
			string award = string.Empty;
			int deadNum = 0;
			int clearedCount = 0;
			for (int i = GameGlobal.curPlayer.CityID; i <= CityID; i++)
			{
				CityDef cityDef = CityParser.Infos[i];
				if (i == CityID)
				{
					// The target city's sub-cities before SubCityID are cleared; in the starting
					// city, only those from the one that was under attack.
					for (int j = (i == GameGlobal.curPlayer.CityID) ? startSubCityID : 0; j < SubCityID; j++)
					{
						deadNum += (int)cityDef.CityInfoList[j].DeadNum;
						award = GameGlobal.Num_Multiply(GameGlobal.Num(cityDef.CityInfoList[j].AddMoney_1), GameGlobal.curPlayer.HeroPlus_MisAward * 0.5f);
						GameGlobal.ChangeMoney_1(award, false);
						clearedCount++;
					}
					break;
				}
				for (int k = (i == GameGlobal.curPlayer.CityID) ? startSubCityID : 0; k < 3; k++)
				{
					deadNum += (int)cityDef.CityInfoList[k].DeadNum;
					award = GameGlobal.Num_Multiply(GameGlobal.Num(cityDef.CityInfoList[k].AddMoney_1), GameGlobal.curPlayer.HeroPlus_MisAward * 0.5f);
					GameGlobal.ChangeMoney_1(award, false);
					clearedCount++;
				}
				GameGlobal.GetCityAward(cityDef);
			}
			GameGlobal.curPlayer.CityID = CityID;
			// Soldier losses and durability losses are applied once, in total, after all
			// sub-cities are settled. Each enabled hero flag skips its loss.
			if (!GameGlobal.curPlayer.Hero_Plus_sd)
			{
				GameGlobal.ChangeCurSoldierNum(-deadNum);
			}
			if (!GameGlobal.curPlayer.Hero_Plus_we)
			{
				ResourceCtrl.Instance.WeaponEnduring(-clearedCount);
			}
			if (!GameGlobal.curPlayer.Hero_Plus_food)
			{
				ResourceCtrl.Instance.FoodEnduring(-clearedCount);
			}
			ResourceCtrl.Instance.ArmorEnduring(-clearedCount);
		}
	}

	public static void OnDestroyProcess()
	{
	}

	public static void UploadJson()
	{
	}

	public static void UpdateAttack(int num)
	{
	}

	public static void UpdateSurRate(float percent)
	{
	}
}
