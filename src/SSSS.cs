/*
 * Gives access to the scene's SSSS component through a cached Instance, and holds a list of
 * UILabel references.
 */
using System.Collections.Generic;
using UnityEngine;

public class SSSS:MonoBehaviour {

#region----单例模式----
    static SSSS instance;
    /// <summary>
    /// 单例核心
    /// </summary>
    public static SSSS Instance
    {
        get
        {
            if (null == instance)
            {
                // The scene is searched only while no instance is cached, so if no SSSS exists,
                // the search runs again on every access.
                instance = FindObjectOfType<SSSS>();
            }
            return instance;
        }
    }
#endregion

public List<UILabel> Labels = new List<UILabel>();

    int index = 0;
    string Str = string.Empty;

	void Start () {
	
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetTxt(int id)
    {
    }

}
