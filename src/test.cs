/*
 * Debug start panel kept across scene loads. While the static HasLoadLevel is false, Start reads
 * the soldier prefab table and runs the strategy sample, and OnGUI draws buttons for the four
 * shared rate values plus fields for the start city and money. Done or Clear sets HasLoadLevel and
 * loads the Loading scene, after which Start and OnGUI return at once in every instance. Update
 * writes a test file to PrefsPath when C or V is pressed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Common;
using System.Text;

public class test : MonoBehaviour 
{
    private test()
    {
    }

    /// <summary>
    /// Static, so its value survives scene loads and new instances; it is set only by the Done and
    /// Clear buttons.
    /// </summary>
    private static bool HasLoadLevel = false;
    /// <summary>
    /// Shared by all code through the class. all_rate and task_rate rise by 4 up to 25, and
    /// attack_rate and move_rate rise by 1 up to 5.
    /// </summary>
    public static int all_rate = 1;
    public static int attack_rate = 1;
    public static int move_rate = 1;
    public static int task_rate = 1;

    static test instance;
    public static test Instance
    {
        get
        {
            // Found lazily on first access and cached in the static field; this stays null while
            // no test component is in the scene.
            if (instance == null)
            {
                instance = FindObjectOfType<test>();
            }
            return instance;
        }

    }

    StringReader String_Reader;
    List<string> stringlist;
    private string cityID = "1";
    private string money_1 = "10.0Z";

    private string PrefsPath = string.Empty;
    void Awake()
    {
        // A file the debug keys can write, as the packaged archive can't be written.
        PrefsPath = Application.persistentDataPath + "/PlayerPref.txt";
    }

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        if (HasLoadLevel)
        {
            return;
        }

        // Kept across scene loads, so the panel and its values are still present after Loading is
        // loaded.
        DontDestroyOnLoad(transform.gameObject);

        int[] sd = {0,999,999,999,0,0};

         MoneyTool mt = new MoneyTool(sd);

        MoneyTool mt2 = GameGlobal.Money_Tool("231.1F");

        TextAsset textAsset = Resources.Load("Data/SoldierPrefabInfo") as TextAsset;
        String_Reader = new StringReader(textAsset.text);
        var str = string.Empty;
        // Stops at the end of the text or at the first line of two characters or fewer, so the
        // lines after a short line are not read.
        while ((str = String_Reader.ReadLine()) != null && str.Length > 2)
        {
            // Rebuilt for every line, so after the loop it holds the tab-separated fields of the
            // last line read.
            stringlist = new List<string>();
            stringlist.AddRange(str.Split('\t'));

        }

        String_Reader.Close();

        Strategy strategy = StrategyFactory.CreateStrategy("A");
        // Selects ConcreteStrategyB, so RunFunction logs "ConcreteStrategyB".
        Context context = new Context("B");
        context.RunFunction();
       
    }

    int Multiply(int i)
    {
        // The pre-increment changes only the parameter copy, so the result is the argument plus
        // one and the caller's variable is unchanged.
        return ++i;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            // File.CreateText creates the file or empties an existing one, so C leaves only "ss".
            StreamWriter Stream_W = File.CreateText(PrefsPath);
            Stream_W.WriteLine("ss");
            Stream_W.Close();
            Stream_W.Dispose();
            print(File.Exists(PrefsPath));
        }
        else if (Input.GetKeyDown(KeyCode.V))
        {
            // OpenOrCreate does not empty an existing file, so V writes from the start over the
            // old bytes and keeps any longer tail.
            FileStream FFS = new FileStream(PrefsPath, FileMode.OpenOrCreate);
            StreamWriter Stream_W = new StreamWriter(FFS);
            Stream_W.WriteLine("是事实");
            Stream_W.Close();
            Stream_W.Dispose();
            print(File.Exists(PrefsPath));
        }


    }

    static void CheckPlayerPrefs()
    {
        // Expects the file to exist whenever the PlayerData key is present, because File.OpenText
        // is called without checking.
        string path = Application.persistentDataPath + "//PlayerPref.txt";
        if (PlayerPrefs.HasKey("PlayerData"))
        {
            print(PlayerPrefs.GetString("PlayerData"));
            var str = string.Empty;
            using (StreamReader sr = File.OpenText(path))
            {
                str = sr.ReadLine();
                print(str);
                sr.Close();
            }
            string[] arr_str = File.ReadAllLines(path);
            str = string.Empty;
            // The lines are joined with no separator, so the printed text runs them together.
            for (int i = 0; i < arr_str.Length; i++)
            {
                str = str + arr_str[i];
            }
            print(str);

        }
        else
        {
            print("!PlayerPrefs.HasKey (\"PlayerData\")");
        }
        print(File.Exists(path));
    }

    void OnGUI()
    {
        if (HasLoadLevel) 
        {
            return;
        }

        // The buttons form an else-if chain, so at most one rate change or action happens per
        // OnGUI pass.
        if (GUI.Button(new Rect(0,0, 100, 30), "All"))
        {
            if (all_rate >= 25) return;
            // Starting from 1, all_rate steps through 5, 9, 13, 17, 21 and 25. Attack and move
            // become all_rate / 5 by integer division, for example 13 / 5 = 2 and 25 / 5 = 5.
            all_rate += 4;
            task_rate = all_rate;
            attack_rate = all_rate / 5;
            move_rate = all_rate / 5;
        }
        else if (GUI.Button(new Rect(0,40, 80, 20), "Attack"))
        {
            if (attack_rate >= 5) return;
            attack_rate++;
        }
        else if (GUI.Button(new Rect(0,70, 80, 20), "Move"))
        {
            if (move_rate >= 5) return;
            move_rate++;
        }
        else if (GUI.Button(new Rect(0,100, 80, 20), "Task"))
        {
            if (task_rate >= 25) return;
            task_rate += 4;
        }
        else if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 100, 50), "Done"))
        {
            int city;
            // The panel stays up while the city field is empty or not a number.
            if (!int.TryParse(cityID, out city)) return;
            HasLoadLevel = true;
            GameGlobal.curPlayer.CityID = city;
            // money_1 is split by GameGlobal.Num_Str and GameGlobal.UnitStr into the number and
            // unit passed to MoneyTool.
            var num = GameGlobal.Num_Str(money_1);
            var unit = GameGlobal.UnitStr(money_1);
            GameGlobal.curPlayer.CurMoney_1 = new MoneyTool(num, unit);
            Application.LoadLevel("Loading");
        }
        else if (GUI.Button(new Rect(Screen.width / 2 - 110, Screen.height / 2, 100, 50), "Clear"))
        {
            // Sets the flag before wiping PlayerPrefs and the prefs file, so the panel is not
            // drawn again after the Loading scene loads.
            HasLoadLevel = true;
            PlayerPrefs.DeleteAll();
            if (File.Exists(PrefsPath))
            {
                File.Delete(PrefsPath);
            }
            Application.LoadLevel("Loading");
        }


        // These buttons only display the current values; their clicks are not checked.
        GUI.Button(new Rect(110, 0, 100, 30), all_rate.ToString());
        GUI.Button(new Rect(110, 40, 80, 20), attack_rate.ToString());
        GUI.Button(new Rect(110, 70, 80, 20), move_rate.ToString());
        GUI.Button(new Rect(110, 100, 80, 20), task_rate.ToString());

        GUI.Label(new Rect(0,150,80,20),"开始关卡");
        // The field accepts at most 5 characters, and the Done button parses this text as the
        // start city.
        cityID = GUI.TextField(new Rect(0,170,80,20),cityID,5);

        GUI.Label(new Rect(0, 200, 80, 20), "开始金钱");
        money_1 = GUI.TextField(new Rect(0, 220, 80, 20), money_1, 5);

    }
}
