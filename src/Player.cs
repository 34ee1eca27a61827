/*
 * Saves and restores the player's PlayerData as JSON. Loading either reads the PlayerPrefs key
 * "PlayerData" directly, or, when that key exists, fetches a URL with a WWW coroutine and
 * deserializes its first line. Either way the result lands in GameGlobal.curPlayer and
 * Loading.LoadComplete is set. Writes go to a file, either a fixed one under the Resources/Data
 * folder or a caller-given path. Start keeps the object alive across scenes and sets PrefsPath.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using static Config;
using Newtonsoft.Json;
using Common;
using System.Text;

// 游戏数据管理存储类
public class Player : MonoBehaviour
{
    private static Player instance;
    /// <summary>
    /// Static, so it is shared by every Player; only the first Player to run Start is marked
    /// DontDestroyOnLoad.
    /// </summary>
    private static bool Loaded = false;
    public static string PrefsPath =string.Empty;


    // Use this for initialization
    void Start()
    {
        if (!Loaded)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        Loaded = true;

        SetPrefsPath();
    }

    public void SetPrefsPath()
    {
        // The jar:file URL with "!" addresses the assets folder inside the archive at
        // Application.dataPath. It is meant for the WWW request in LoadFile, not for File APIs.
        PrefsPath = "jar:file://" + Application.dataPath + "!/assets//PlayerPref.txt";
    }

    public void LoadPrefsFile()
    {
        

        // With no saved key, curPlayer is left untouched but loading is still flagged complete.
        if (!PlayerPrefs.HasKey("PlayerData"))
        {
            Loading.LoadComplete = true;
            return;
        }

        string str = PlayerPrefs.GetString("PlayerData");
        GameGlobal.curPlayer = JsonConvert.DeserializeObject<PlayerData>(str);
        Loading.LoadComplete = true;
    }

    public void LoadPrefsFile(string path)
    {
        // The key works as a marker that a save exists; without it the file is never fetched.
        if (!PlayerPrefs.HasKey("PlayerData"))
        {
            Loading.LoadComplete = true;
            return;
        }

        // LoadComplete is set later by the coroutine, not when this method returns.
        StartCoroutine(LoadFile(path));

    }

    public void ReadPrefsFile(string path)
    {
        ReadFile(path);
    }

    public void WritePrefsFile(string info)
    {
        string strPath = Application.dataPath + "/Resources/Data/";
        // Passing false overwrites the file, in UTF-8 so a Chinese hero name is kept.
        TextWriter tw = new StreamWriter(Path.Combine(strPath, "PlayerPref.txt"), false, new UTF8Encoding(false));
        tw.WriteLine(info);
        tw.Flush();
        tw.Close();
    }

    public void WritePrefsFile(string path, string info)
    {
        WriteFile(path, info);
    }

    public IEnumerator LoadFile(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone)
        {
            string Str=string.Empty;

            using (StringReader sr = new StringReader(www.text))
            {
                // Only the first line is deserialized, so the saved JSON has to sit on a single
                // line.
                Str = sr.ReadLine();
                print(" Str =  " + Str);
                GameGlobal.curPlayer = JsonConvert.DeserializeObject<PlayerData>(Str);
                sr.Close();
                sr.Dispose();
                Loading.LoadComplete = true;
            }
        }
    }

    public void ReadFile(string path)
    {
    }

    public void WriteFile(string url, string info)
    {
        // The saved key picks the branch: File.OpenWrite when it exists, FileInfo.CreateText when
        // it does not.
        if (PlayerPrefs.HasKey("PlayerData"))
        {
            FileStream fs = File.OpenWrite(url);
            StreamWriter sw = new StreamWriter(fs);

            sw.WriteLine(info);

            sw.Close();
            sw.Dispose();
        }
        else
        {
            FileInfo t = new FileInfo(url);
            StreamWriter sw = t.CreateText();
            sw.WriteLine(info);

            sw.Close();
            sw.Dispose();
        }
    }

    public static Player Instance
    {
        get
        {
            // The instance is looked up lazily by the GameObject name "Player". It stays null
            // while no such object exists.
            if (instance == null && GameObject.Find("Player")!=null)
                instance = GameObject.Find("Player").GetComponent<Player>();
            return instance;
        }
    }
}
