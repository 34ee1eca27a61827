/*
 * Saves player prefs on application lifecycle events and gathers analytics. AddEvent stores event
 * counts in PK_Analytics, which GameCtrl sends at launch, and CustomEvent flushes Params to AnySDK
 * when the app resumes. Running records whether the last pause event was a pause, so resume work
 * runs only after a pause this component saw.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using BestHTTP;

public class GameDataSave : MonoBehaviour
{
    private static GameDataSave instance;
    public PK_AnalyticsEvent_CMD PK_Analytics = new PK_AnalyticsEvent_CMD();
	public Dictionary<string, string> Params = new Dictionary<string, string>();
	private bool m_Running;
	
	/// <summary>
	/// Lazily finds the component on "GameDestroy"; returns null until that object exists.
	/// </summary>
	public static GameDataSave Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = null;
                if (GameObject.Find("GameDestroy") != null)
                {
                    obj = GameObject.Find("GameDestroy");
                    instance = obj.GetComponent<GameDataSave>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Destruction counts as an entry and saves prefs.
    /// </summary>
    public void OnDestroy()
    {
        GameGlobal.curPlayer.EnterCount++;
        GameGlobal.SetPrefs();        
    }

    /// <summary>
    /// Gaining focus starts an analytics session; losing it saves, but only once "PlayerData"
    /// exists.
    /// </summary>
    public void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
            anysdk.AnySDKAnalytics.getInstance().startSession();
        if (!isFocus) 
        {
            if (!PlayerPrefs.HasKey("PlayerData")) return;
            GameGlobal.SetPrefs();            
        }
    }

    public void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            anysdk.AnySDKAnalytics.getInstance().stopSession();
            if (!PlayerPrefs.HasKey("PlayerData")) return;
            GameGlobal.SetPrefs();
            // Resets the hero scene texture to y = -202 and empties the city HP bar while paused.
            HeroCtrl.Instance.Scene_Texture.transform.localPosition = new Vector3(0,-202,0);
            HeroCtrl.Instance.Reset();
			GameCtrl.Instance.CityHP.fillAmount = 0;
        }
        else if (Running)
        {
            CustomEvent();
			GameGlobal.GetPlayPrefs ();
			GameGlobal.ShowCityName ();
			GameGlobal.curPlayer.EnterCount++;
        }

        // True after a pause and false after a resume, so repeated resume events do not rerun the
        // resume work.
        Running = isPause;
    }

    public void OnApplicationQuit()
    {
        if (!PlayerPrefs.HasKey("PlayerData")) return;
        GameGlobal.SetPrefs();
		// The cartoon reset happens after SetPrefs here.
		if (GameGlobal.curPlayer.Cartoon_Play == CartoonPlay.Playing||GameGlobal.curPlayer.CurCartoonID != GameGlobal.curPlayer.MaxCartoonID)
		{
			GameGlobal.curPlayer.Cartoon_Play = CartoonPlay.Null;
			GameGlobal.curPlayer.CurCartoonID = GameGlobal.curPlayer.MaxCartoonID;
		} 

    }

	/// <summary>
	/// Overwrites rather than adds: a repeated eventName keeps the last dataNum, and GameName takes
	/// the last value passed.
	/// </summary>
	public void AddEvent(string GameName,string eventName, int dataNum)
	{
		PK_Analytics.GameName = GameName;
        PK_Analytics.EventList[eventName] = dataNum;
	}

	/// <summary>
	/// Logs Params under "R_1" plus a "Test_1" event, then clears them; nothing is sent when Params
	/// is empty.
	/// </summary>
	public void CustomEvent()
	{
		if(Params.Count == 0) return;
		anysdk.AnySDKAnalytics.getInstance().logEvent("R_1",Params);
		anysdk.AnySDKAnalytics.getInstance ().logEvent("Test_1");
		Params.Clear();
	}

	public bool Running
	{
		get
		{
			return m_Running;
		}
		set
		{
			m_Running = value;
		}
	}
}
