/*
 * Opens and closes UI panels by name. When used as a click handler, IsClose closes the EventName
 * panel and every object in CloseUIs. Otherwise IsOpen opens EventName under ParentName, but only
 * when no guide is active. Opening loads the prefab from PrefabPath and renames the instance so
 * later lookups by name find it. Instance creates its own host object on first use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class CloseAndOpen : MonoBehaviour
{

    private static CloseAndOpen instance;
    //关闭界面开启界面
    public bool IsClose = false;
    public bool IsOpen = false;
    public string EventName = string.Empty;
    public string ParentName = string.Empty;
    //需要关闭的界面
    public List<GameObject> CloseUIs = new List<GameObject>();

    void OnClick()//每个预制体的点击事件
    {
        if (IsClose)
        {
            CloseInterFace(EventName);

            CloseInterFace(CloseUIs);//关闭需要关闭的界面
        }
        else
        {
            // While any guide is active, open clicks are ignored; close clicks still work.
            if (GameGlobal.curPlayer.Guide_Type != GuideType.Null)
                return;
            if (IsOpen)
            {
                OpenInterFace(EventName, ParentName);
            }
        }
    }

    //打开界面
    public void OpenInterFace(string name, string parentName = "")
    {
        GameCtrl.Instance.PlayAudio(1);

        // GameObject.Find only sees active objects, so an active panel with this name blocks a
        // second copy from loading.
        GameObject tGo = GameObject.Find(name);
        if (tGo != null)
        {
            return;
        }

        GameObject rs = Resources.Load(GameGlobal.PrefabPath + name) as GameObject;
        if (rs == null)
            throw new Exception("OpenInterFace rs == null " + name);

        GameObject go = GameObject.Instantiate(rs);
        // Unity names instances "Name(Clone)"; cutting the last 7 characters turns "Panel(Clone)"
        // into "Panel", so later Find(name) calls locate it.
        go.name = go.name.Substring(0, go.name.Length - 7);

        // With no parentName the panel stays at the scene root; if the parent is not found, it
        // also stays there, unparented.
        if (parentName != string.Empty)//判断父物体是否为空
        {
            GameObject parent = GameObject.Find(parentName);

            if (parent == null)
            {
                return;
            }

            Common.Helper.Bind(parent.transform, go, false);//挂在父物体
        }
    }

    //关闭界面
    public void CloseInterFace(string name)
    {
        // The menu is unlocked even when the named panel is not found.
        GameCtrl.Instance.UnLockMenu();
        GameObject tGo = GameObject.Find(name);
        if (tGo == null)
        {
            return;
        }

        // Destroy only takes effect at frame end. Deactivating first hides the panel from
        // GameObject.Find at once, so an OpenInterFace later in the same frame is not blocked by
        // it.
        tGo.SetActive(false); //取消激活 避免隔后帧才执行的情况
        Destroy(tGo);
    }

    //关闭多个界面
    public void CloseInterFace(List<GameObject> list)
    {
        GameCtrl.Instance.UnLockMenu();

        if (list.Count == 0)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            // A panel closed by an earlier click is already destroyed.
            if (list[i] == null) continue;
            list[i].transform.gameObject.SetActive(false);
            Destroy(list[i]);
        }
    }

    //单例
    public static CloseAndOpen Instance
    {
        get
        {
            if (instance == null)
            {
                // No existing scene instance is searched for; the first access creates a new
                // object named CloseAndOpen that carries the component.
                GameObject tGo = new GameObject("CloseAndOpen");
                tGo.AddComponent<CloseAndOpen>();
                instance = tGo.GetComponent<CloseAndOpen>();
            }
            return instance;
        }
    }
}
