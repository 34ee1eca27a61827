/*
 * Fades this soldier's sprite out while the player is in TexMove and SubCityID is 0, and snaps it
 * back to fully opaque in any other state.
 */
using UnityEngine;
using static Config;

public class SoliderCtrl : MonoBehaviour {
	
	SpriteRenderer Sprite_Renderer;
	float alpha = 1;
	public SoldierData SoldierData = new SoldierData();

	// Use this for initialization
	void Start ()
	{
		Sprite_Renderer = this.transform.GetComponent<SpriteRenderer>();
		if (GameGlobal.curPlayer.Role_State != RoleState.Move)
			return;

	}

	// Update is called once per frame
	void Update ()
	{
		if (GameGlobal.curPlayer.Move_State ==  MoveState.TexMove && GameGlobal.curPlayer.SubCityID == 0)
		{
            // 红色区域透明度减少
            if (alpha > 0)
			{
				// Loses half its alpha per second, so a fully opaque sprite disappears after two
				// seconds.
				alpha -= Time.deltaTime * 0.5f;

				if (alpha <= 0)
				{
					alpha = 0;
				}
				Sprite_Renderer.color = new Color(1f, 1f, 1f, alpha);
			}
		}
		else
		{
			// Restores opacity once, only when the alpha has changed.
			if (alpha != 1f)
			{
				alpha = 1;
				Sprite_Renderer.color = new Color(1f, 1f, 1f, alpha);
			}
		}
	}

    // 沉睡
    void Faint()
    {

    }
}
