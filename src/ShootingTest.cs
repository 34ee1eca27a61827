/*
 * Scene test behaviour: pressing A spawns a bullet in front of Hero that TweenPos moves to z = 8,
 * and a ground flag freezes RigidObj's X position when it drops to local y 2.5 or below.
 * InsertText shows floating text that follows target, and Force pushes RigidObj forward.
 */
using UnityEngine;

public class Test:MonoBehaviour
{
    public GameObject target;
    public GameObject RigidObj;
    public GameObject Hero;

    private bool m_ground;

    /// <summary>
    /// Setting this to false assigns FreezePositionX as RigidObj's whole constraint set, replacing
    /// any constraints it had; setting it to true only stores the flag.
    /// </summary>
    bool AtGround
    {
        get { return m_ground; }
        set
        {
            m_ground = value;


            if (!value)
            {
                RigidObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
            }
        }
    }

	void Start () {
	
	}
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Shoot();
        }

        // Clears the flag once RigidObj's local height is 2.5 or below, and that clearing is what
        // applies the freeze.
        if (AtGround)
        {
            if (RigidObj.transform.localPosition.y <= 2.5f)
            {
                AtGround = false;
            }
        }
    }

    void InsertText()
    {
        GameObject UI = null; Color txtColor = Color.yellow; Vector3 startPos = Vector3.zero;

        UI = Instantiate(Resources.Load(GameGlobal.PrefabPath + "FloatingText/HUDText_PetAttack")) as GameObject;
        // The text starts 80 units above target's local position, and the added UIFollowTarget
        // keeps it on target afterwards.
        startPos = target.transform.localPosition + new Vector3(0, 80, 0);

        UI.transform.localScale = Vector3.one;

        var hud = UI.GetComponent<HUDText>();
        var follow = UI.AddComponent<UIFollowTarget>();
        follow.target = target.transform;
        hud.Add(startPos, "111111", txtColor, 0.0f);
    }

    void Force()
    {
        // A one-off impulse of 30 along world forward, so it changes the velocity at once rather
        // than over time.
        RigidObj.GetComponent<Rigidbody>().AddForce(Vector3.forward * 30.0f, ForceMode.Impulse);
    }
    /// <summary>
    /// 发射
    /// </summary>
    void Shoot()
    {
        var go = GameObject.Instantiate(Resources.Load(GameGlobal.PrefabPath + "Bullet") as GameObject);
        // Places the bullet 1.5 units along z from Hero and sends it to the same x and y at z = 8;
        // TweenPos takes this spawn position as its start, because its Start runs later and
        // StartPos.x is zero.
        go.transform.localPosition = Hero.transform.localPosition + new Vector3(0, 0, 1.5f);
        go.GetComponent<TweenPos>().TargetPos = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 8);
    }


}
