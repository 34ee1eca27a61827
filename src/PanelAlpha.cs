/*
 * Each toggle's state sets the alpha of the panel at the same index, so panels show or hide as the
 * toggles change. Each toggle that is on also has the UI refresh service constrain and refresh
 * this object by name. Any of four named interfaces found in the scene are then closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelAlpha : MonoBehaviour
{
    public List<UIToggle> Toggles = new List<UIToggle>();
    public List<UIPanel> Panels = new List<UIPanel>();
	
    void Start()
    { }

    public void OnClick()
    {
        for (int i = 0; i < Toggles.Count; i++)
        {
            // Toggles past the last panel are skipped, and extra panels with no toggle keep their
            // alpha.
            if (i > Panels.Count - 1)
            {
                continue;
            }
            
            Panels[i].alpha = Toggles[i].value ? 1 : 0;

            if (Toggles[i].value)
            {
                Config.UI_Refresh.Instance.ConstrainPanel(this.transform.gameObject.name);
                Config.UI_Refresh.Instance.Refresh(this.transform.gameObject.name);
            }
        }

        // GameObject.Find returns only active objects, so only interfaces already open get closed.
        if (GameObject.Find("Supply_SkillReBorn"))
        {
            CloseAndOpen.Instance.CloseInterFace("Supply_SkillReBorn");
        }

        if (GameObject.Find("Supply_Role"))
        {
            CloseAndOpen.Instance.CloseInterFace("Supply_Role");
        }

        if (GameObject.Find("Supply_Role_Mask"))
        {
            CloseAndOpen.Instance.CloseInterFace("Supply_Role_Mask");
        }

        if (GameObject.Find("UI_Config"))
        {
            CloseAndOpen.Instance.CloseInterFace("UI_Config");
        }
    }
}
