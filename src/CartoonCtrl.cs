/*
 * Plays a sequence of comic images in a UI panel. Start first runs Check. Only when the player has
 * not reached MaxCartoonID and is in city 1 at sub-city 0 does it open the panel, queue Cartoon_1
 * and Cartoon_2 and show the first image. Clicking Next sets CanChange false; Update then fades
 * the texture out, and reaching zero sets CanChange true, which shows the next image. The Next
 * button reappears 2 seconds after each image. Two inserts (rebirth, attack-city unlock) replace
 * the queue with other images, each guarded by a flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CartoonCtrl : MonoBehaviour
{
    private static CartoonCtrl instance;
    public string CartoonUIName = string.Empty;
    Config.Cartoon Cartoon = new Config.Cartoon();

    bool m_next = true;             //是否是快动画(下一张)
    bool m_change = true;           //动画是否停滞,是否要转到下一张

    UITexture CartoonTexture;       //漫画图片

    GameObject ChangeCartoonBtn_Next;   //下一张动画按键
    GameObject ChangeCartoonBtn_Past;   //上一张动画按键

    bool m_showBtn;                     //按键是否显示
    WaitForSeconds WaS;             //按键显示等待 暂时关闭


    // Use this for initialization
    static string CartoonUI = string.Empty;
    void Start()
    {
        Check();
        // The static copy is the panel name that InitUI, Check and PlayCartoon open, look up and
        // close.
        CartoonUI = CartoonUIName;
        // The Next button is shown again 2 seconds after each image starts.
        WaS = new WaitForSeconds(2f);
        //UI界面
        if (GameGlobal.curPlayer.CurCartoonID == GameGlobal.curPlayer.MaxCartoonID) //动画已经播放完毕
        {
            // Nothing is shown once the last cartoon has been reached, nor outside city 1's
            // sub-city 0.
            return;
        }

        //当角色在其他界面时返回
        if (GameGlobal.curPlayer.CityID != 1)
            return;

        if (GameGlobal.curPlayer.SubCityID != 0)
            return;

        //初始化
        InitUI();

        //漫画的素材
        Cartoon.AddItem("Cartoon_1");   //动画1
        // Items must be queued before PlayCartoon, which asks Cartoon.CanPlay and StartPlay for
        // the image to show.
        Cartoon.AddItem("Cartoon_2");   //动画2
        //开始播放
        PlayCartoon();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Pressing Q logs the count and every entry of the player's CartoonNames.
            print(GameGlobal.curPlayer.CartoonNames.Count);
            foreach (string item in GameGlobal.curPlayer.CartoonNames)
            {
                print("curPlayer.CartoonNames = " + item);
            }
        }

        //等待切换
        if (!CanChange && IsNext && (CartoonTexture.alpha > 0))
        {
            // This is the fade after a Next click: alpha goes from 1 to 0 in about a second, and
            // reaching 0 sets CanChange, which shows the next image at full alpha.
            CartoonTexture.alpha -= Time.deltaTime;
            if (CartoonTexture.alpha <= 0)
            {
                CanChange = true;
            }
        }

        if (GameGlobal.curPlayer.CityID == 101 && GameGlobal.curPlayer.SubCityID == 0 && GameGlobal.curPlayer.Move_State == MoveState.PrefMove)
        {
            // This runs every frame while in city 101's main area during PrefMove; the
            // Insert_ReBorn flag makes the rebirth insert start only once.
            Cartoon_ReBorn();
        }
    }

    //初始化界面 找到所有的按键
    void InitUI()
    {
        //打开漫画界面
        CloseAndOpen.Instance.OpenInterFace(CartoonUI);


        //找到漫画图片
        if (GameObject.Find("CartoonTexture") == null)
        {
            // Once opened, the panel must contain objects named CartoonTexture and
            // ChangeCartoonBtn_Next, or setup throws.
            throw new Exception("CartoonTexture==null");
        }
        CartoonTexture = GameObject.Find("CartoonTexture").GetComponent<UITexture>();

        //找到切换到下一张漫画的按键
        if (GameObject.Find("ChangeCartoonBtn_Next") == null)
        {
            throw new Exception("ChangeCartoonBtn_Next==null");
        }
        ChangeCartoonBtn_Next = GameObject.Find("ChangeCartoonBtn_Next");
        // The button's texture starts hidden and ShowBtn enables it after the delay; only the Next
        // button gets a click handler.
        ChangeCartoonBtn_Next.GetComponent<UITexture>().enabled = false;

        //按键添加监听
        UIEventListener.Get(ChangeCartoonBtn_Next).onClick = ChangeCartoon;
    }

    //检测
    void Check()
    {
        if (!Cartoon.PlayCartoon.CanPlay())
        {
            // When the cartoon cannot play, the play state is cleared and the panel is closed; the
            // caller still continues after this check.
            GameGlobal.curPlayer.Cartoon_Play = CartoonPlay.Null;
            CloseAndOpen.Instance.CloseInterFace(CartoonUI);
            return;
        }
    }

    // 动画播放
    void PlayCartoon()
    {
        Check();

        // The image plays only if the panel is in the scene and Cartoon.CanPlay agrees. Otherwise
        // the state is marked Null and the panel is closed, ending the sequence.
        if (GameObject.Find(CartoonUI) != null && Cartoon.CanPlay())
        {
            GameGlobal.curPlayer.Cartoon_Play = CartoonPlay.Playing;

            GameGlobal.SetIcon(CartoonTexture, Cartoon.StartPlay(IsNext));

            CartoonTexture.alpha = 1;

            StartCoroutine(ShowButton());

        }
        else
        {
            GameGlobal.curPlayer.Cartoon_Play = CartoonPlay.Null;
            CloseAndOpen.Instance.CloseInterFace(CartoonUI);
        }



    }


    //快动画按键
    void ChangeCartoon(GameObject button)
    {
        // IsNext is true only for the button named ChangeCartoonBtn_Next; the button stays hidden
        // until the next ShowButton timer.
        IsNext = button.name == "ChangeCartoonBtn_Next";
        ShowBtn = false;

        // A click during a running fade, with CanChange already false, does nothing further;
        // otherwise CanChange false starts the fade in Update.
        if (!CanChange) //浅动画播放完毕下一帧才执行深动画
            return;

        CanChange = false;
    }




    //等待时间显示按键
    public IEnumerator ShowButton()
    {
        yield return WaS;
        ShowBtn = true;
    }

    //按键显示属性
    bool ShowBtn
    {
        get { return m_showBtn; }
        set
        {
            if (value)
            {
                // Showing the button first calls Cartoon.EndPlay. The tweener is rewound each
                // time, so its animation replays from the start.
                Cartoon.EndPlay();
            }

            ChangeCartoonBtn_Next.SetActive(value);
            ChangeCartoonBtn_Next.GetComponent<UITexture>().enabled = value;
            ChangeCartoonBtn_Next.GetComponent<UITweener>().ResetToBeginning();
            ChangeCartoonBtn_Next.GetComponent<UITweener>().enabled = value;
            m_showBtn = value;
        }
    }

    //快速漫画属性 自动播放运用 
    bool IsNext
    {
        get { return m_next; }
        set { m_next = value; }
    }

    //等待属性 当快画播放完毕只有浅画显示在屏幕后才会播放深画
    bool CanChange
    {
        get { return m_change; }
        set
        {
            if (value)//动画完成并且天亮了
            {
                // Only the true transition acts: the next image is played and then EndPlay is
                // called.
                PlayCartoon();
                Cartoon.EndPlay();
            }

            m_change = value;
        }
    }


    bool Insert_ReBorn
    {
        get { return m_Insert_ReBorn; }
        set
        {
            m_Insert_ReBorn = value;

            // The flag is stored first, so a repeat call sees it set. Setting true reopens the
            // panel, replaces the queue with the two rebirth images and plays them.
            if (value)
            {
                //含有插入的情况
                InitUI();
                Cartoon.Clear();
                Cartoon.AddItem("Cartoon_rB_1");
                Cartoon.AddItem("Cartoon_rB_2");

                Check();
                PlayCartoon();

            }
        }
    }

    public void Cartoon_ReBorn()
    {
        // Example: a ReBornCount of 0 or 1 allows the insert; 2 or more skips it.
        if (GameGlobal.curPlayer.ReBornCount > 1) //如果复活过了就不播放了
            return;

        if(Insert_ReBorn)
        return;

        Insert_ReBorn = true;
    }

    bool Insert_AcUnLock
    {
        get { return m_Insert_AcUnLock; }
        set
        {
            m_Insert_AcUnLock = value;

            // This works like the rebirth insert but queues the single attack-unlock image.
            if (value)
            {
                //含有插入的情况
                InitUI();
                Cartoon.Clear();
                Cartoon.AddItem("Cartoon_Ac_1");

                Check();
                PlayCartoon();

            }
        }
    }

    bool m_Insert_ReBorn; //复活处插入穿插动画的布尔值
    bool m_Insert_AcUnLock; //攻城时解锁下一城插入穿插动画的布尔值

    public void Cartoon_UnLockAttackCity()
    {
        // Guarded by the flag, the unlock insert starts at most once per component lifetime.
        if (Insert_AcUnLock)
            return;

        Insert_AcUnLock = true;
    }



    public static CartoonCtrl Instance
    {
        get
        {
            if (instance == null)
            {
                // Found lazily with FindObjectOfType; this stays null if no CartoonCtrl exists in
                // the scene.
                instance = FindObjectOfType<CartoonCtrl>();
            }

            return instance;
        }
    }
}
