/*
 * Spawns rising bubble effects only while the current player is in Attack state. Outside Attack,
 * the start delay is refilled to delta, and in Move with PrefMove all bubbles under Bubble_Obj are
 * destroyed. In Attack, the first phase waits delta seconds (10 by default). After that, every
 * crt_delta seconds (2 by default) CreateBubble adds one bubble, subject to
 * Config.Bubble.CanCreateNew, and tweens it upward.
 */
using UnityEngine;

/// <summary>
/// 泡泡效果创建
/// </summary>
public class Bubble_Ctrl : MonoBehaviour
{
    private static Bubble_Ctrl instance;
    public GameObject Bubble_Obj; //唯一的泡泡父物体
    public float PosY; //创建泡泡的y坐标

    //时间设置
    public float delta = 10;
    public float crt_delta = 2;

    float time_crt; //效果创建时间
    float time;//时间间隔

    //效果上浮时间
    public float floatingTime = 2;
    private float PosX_Min = -200; //数值域栏
    private float PosX_Max = -50;

    // Use this for initialization
    void Start()
    {
        time_crt = crt_delta;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameGlobal.curPlayer.Role_State != RoleState.Attack)//非攻城状态的所有回合
        {
            time = delta;

            //检测销毁
            if (GameGlobal.curPlayer.Role_State == RoleState.Move && GameGlobal.curPlayer.Move_State == MoveState.PrefMove)
            {
                Common.Helper.DestroyChildren(Bubble_Obj);
            }


            return;
        }

        //第一阶段
        if (time > 0)
        {
            // time starts at 0, so if the very first frame is already Attack the delay is skipped
            // and spawning begins at once.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0;
            }

        }
        else //第二阶段
        {
            if (time_crt > 0)
            {
                time_crt -= Time.deltaTime;
                if (time_crt <= 0)
                {
                    // The interval is refilled before spawning, so with crt_delta 2 a bubble is
                    // attempted every 2 seconds even when the cap blocks creation.
                    time_crt = crt_delta;

                    CreateBubble(); //创建泡泡
                }

            }
        }
    }

    //创建泡泡
    public void CreateBubble()
    {
        if (Config.Bubble.CanCreateNew()) //目前场景最多15个泡泡
        {
            GameObject tGo = Instantiate(Resources.Load(GameGlobal.PrefabPath + "SubUI_Bubble")) as GameObject;
            Common.Helper.Bind(Bubble_Obj.transform, tGo, false);
            // Bubbles start at a random x between -200 and -50 at height PosY. They then move to
            // Py_Max at the same x over floatingTime seconds.
            tGo.transform.localPosition = new Vector3(Random.Range(PosX_Min, PosX_Max), PosY);

            //让泡泡效果上浮,完成时销毁
            GameCtrl.Instance.AddTweenPos(tGo, floatingTime, Vector3.zero, new Vector3(tGo.transform.localPosition.x, Config.Bubble_Animation.Py_Max, 0));
        }
    }

    //单例
    public static Bubble_Ctrl Instance
    {
        get
        {
            // Looked up lazily on the "UI Root" object; this returns null when that object or
            // component is missing, and the lookup is retried on the next call.
            if (instance == null)
            {
                GameObject tGo = GameObject.Find("UI Root");
                if (tGo != null)
                {
                    instance = tGo.GetComponent<Bubble_Ctrl>();
                }
            }

            return instance;
        }
    }
}
