/*
 * Help centre menu with three sub-views. The gallery and help buttons are built once into 3-column
 * grids of 200-unit cells and named by their 1-based index, and the click handlers parse those
 * names back into IDs. CloseLastUI steps back from a sub-view to the menu, or destroys the panel
 * from the menu. Every show and hide goes through SetActiveUI, and the audio labels follow the
 * player's AudioEffect_Type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_HelpCenter : MonoBehaviour {
    public GameObject MenuBtn;
    public GameObject HelpBtnParent;
    public GameObject Prefab_HelpBtn;

    public GameObject GalleryParent;
    public GameObject Prefab_SubGalley;

    public int HelpListCount = 0;
    public int GalleryListCount = 0;

    public GameObject Label_Open;
    public GameObject Label_Close;

    public List<GameObject> HelpContents = new List<GameObject>();

    private int Grid_Width = 200;
    private int Grid_Height = 200;
	void Start () {
        // Label_Open is shown while the sound is not closed, and Label_Close while it is closed.
        var IsCloseTheAudio = GameGlobal.curPlayer.AudioEffect_Type == AudioEffectType.Close ? true : false;

        SetActiveUI(Label_Open, !IsCloseTheAudio);
        SetActiveUI(Label_Close, IsCloseTheAudio);
	}
    /// <summary>
    /// 点击 查看相片集
    /// </summary>
    public void ViewGallery()
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);
        // The grid is built over several frames by the coroutine, while the menu is hidden and the
        // gallery shown at once.
        StartCoroutine(InitViewGarllyButton());
        
        SetActiveUI(MenuBtn , false);
        SetActiveUI(GalleryParent , true);
    }
    /// <summary>
    /// 初始化 查看集
    /// </summary>
    /// <returns></returns>
    IEnumerator InitViewGarllyButton()
    {

        // Builds only when the gallery has no children, so the buttons are created once and later
        // visits reuse them.
        if (GalleryParent.transform.childCount == 0)
        {
            for (int i = 0; i < GalleryListCount; i++)
            {
                var go = GameObject.Instantiate(Prefab_SubGalley) as GameObject;
                go.name = (i + 1).ToString();
                go.transform.parent = GalleryParent.transform;
                go.transform.localScale = Vector3.one;
                // Grid position for index i, for example i = 4: column 4 % 3 = 1 gives x = 200,
                // and row 4 / 3 = 1 gives y = -200.
                go.transform.localPosition = new Vector3(Grid_Width * (i % 3), - Grid_Height * (i / 3), 0);
                UIEventListener.Get(go).onClick = InitGallery;
                // Only the first CartoonNames.Count entries are unlocked and show a Roman numeral;
                // the rest keep the prefab's lock state.
                if (i < GameGlobal.curPlayer.CartoonNames.Count)
                {
                    go.transform.FindChild("Lock").gameObject.SetActive(false);
                    go.transform.FindChild("Name").gameObject.SetActive(true);
                    go.transform.FindChild("Name").GetComponent<UILabel>().text = FormTxtNum(i + 1);
                }

                // Yields after items 0, 3, 6 and so on, which spreads the instantiation over
                // frames, about three items per frame.
                if (i % 3 == 0) yield return null;
            }
        }
    }
    /// <summary>
    /// 点击 界面上的 帮助按钮
    /// </summary>
    public void ViewHelp()
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);
       
        // Like the gallery, the help buttons are created only the first time; unlike the gallery,
        // they are all created in the same frame.
        if (HelpBtnParent.transform.childCount == 0)
        {
            for (int i = 0; i < HelpListCount; i++)
            {
                var go = GameObject.Instantiate(Prefab_HelpBtn) as GameObject;
                go.name = (i + 1).ToString();
                go.transform.parent = this.HelpBtnParent.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(Grid_Width * (i % 3), -Grid_Height * (i / 3), 0);
            }
        }
        SetActiveUI(MenuBtn , false);

        SetActiveUI(HelpBtnParent, true);
    }
    /// <summary>
    /// 切换静音状态
    /// </summary>
    public void SwitchAudio()
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);

        // Reads the state before flipping it: if the sound was closed it becomes open and
        // Label_Open is shown, and the reverse when it was open.
        var IsCloseTheAudio = GameGlobal.curPlayer.AudioEffect_Type == AudioEffectType.Close ? true : false;
       
        GameGlobal.curPlayer.AudioEffect_Type = IsCloseTheAudio ? AudioEffectType.Open : AudioEffectType.Close;
        SetActiveUI(Label_Open, IsCloseTheAudio);
        SetActiveUI(Label_Close, !IsCloseTheAudio);
    }
    /// <summary>
    /// 关闭上一个界面
    /// </summary>
    public void CloseLastUI()
    {
        // The checks run in order, menu first, so only the view that is showing is closed by one
        // call.
        if (MenuBtn.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
            // Deactivated first so the panel disappears at once, because Destroy only takes effect
            // after the frame.
            GameObject.Destroy(this.gameObject);
        }
        else if (HelpBtnParent.activeInHierarchy)
        {
            SetActiveUI(HelpBtnParent , false);
            SetActiveUI(MenuBtn, true);
        }
        else if (GalleryParent.activeInHierarchy)
        {
            SetActiveUI(GalleryParent, false);
            SetActiveUI(MenuBtn, true);
        }
    }
    /// <summary>
    /// 初始化 相册
    /// </summary>
    /// <param name="button"></param>
    void InitGallery(GameObject button)
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);

        int ID = 0;
        // A name that does not parse leaves ID at 0, and 0 is rejected below along with any ID
        // beyond the unlocked count.
        int.TryParse(button.name, out ID);

        if (ID > GameGlobal.curPlayer.CartoonNames.Count || ID == 0)
        {
            return;
        }
        var Path = GameGlobal.PrefabPath_Gallery + GameGlobal.PrefabName_Gallery + ID.ToString();
        // If the picture is already open (its instance is named without the folder), it is not
        // opened a second time.
        if (GameObject.Find(GameGlobal.PrefabName_Gallery + ID.ToString()) != null) return;

        var go = Resources.Load(Path, typeof(GameObject)) as GameObject;
        if (go == null)
        {
            return;
        }
        var obj = GameObject.Instantiate(go) as GameObject;
        // Instantiate appends "(Clone)", which is 7 characters, so removing the last 7 gives
        // PrefabName_Gallery plus the ID, the name the Find check above looks for.
        obj.name = obj.name.Substring(0, obj.name.Length - 7);
    }
    /// <summary>
    /// 显示帮助内容
    /// </summary>
    /// <param name="button"></param>
    public void ShowHelpContent(GameObject button)
    {
        GameCtrl.Instance.PlayAudio((int)AudioType.Button);

        int ID = 0;
        // Button names are 1-based: 0, whether from parsing or from the name itself, is rejected,
        // and ID - 1 indexes HelpContents.
        int.TryParse(button.name, out ID);
        if (ID == 0)
        {
            return;
        }
        if (HelpContents.Count < ID)
        {
            return;
        }
        SetActiveUI(HelpContents[ID - 1], true);

        // Passes SSSS.Instance.SetTxt the same zero-based index used for HelpContents.
        SSSS.Instance.SetTxt(ID - 1);

    }
    /// <summary>
    /// 关闭当前打开的Help界面
    /// </summary>
    /// <param name="go"></param>
    public void CloseCurHelp(GameObject go)
    {
        int ID = 0;
        // Parses the name the same way as ShowHelpContent, so a closing button must be named with
        // the same 1-based number as its content.
        int.TryParse(go.name, out ID);
        if (ID == 0)
        {
            return;
        }
        if (HelpContents.Count < ID)
        {
            return;
        }
        SetActiveUI(HelpContents[ID - 1], false);
    }

    void SetActiveUI(GameObject UI, bool state)
    {
        // Compares activeInHierarchy, so an object under an inactive parent counts as inactive: a
        // call with false is skipped for it, and a call with true still reaches SetActive.
        if (UI.activeInHierarchy == state) return;

        UI.SetActive(state);
    }


    /// <summary>
    /// Maps 1 to 10 to Roman numerals; any other number gives an empty string, so gallery items
    /// past the tenth show a blank name.
    /// </summary>
    string FormTxtNum(int num)
    {
        var str = string.Empty;
        switch (num)
        {
            case 1: str = "I"; break;
            case 2: str = "II"; break;
            case 3: str = "III"; break;
            case 4: str = "IV"; break;
            case 5: str = "V"; break;
            case 6: str = "VI"; break;
            case 7: str = "VII"; break;
            case 8: str = "VIII"; break;
            case 9: str = "IX"; break;
            case 10: str = "X"; break;
        }
        return str;
    }
}
