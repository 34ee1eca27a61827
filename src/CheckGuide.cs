/*
 * On click, maps the player's guide type to an index from 0 to 4. If Config.Guide allows that
 * index, it passes this object's name and 1 to GuideCtrl.CanCompleteGuide.
 */
using UnityEngine;

public class CheckGuide : MonoBehaviour
{

    void OnClick()
    {
        // Guide types not listed keep Index 0 and are checked like Task_1.
        int Index=0;
        switch (GameGlobal.curPlayer.Guide_Type)
        {
            case GuideType.Task_1:
                Index=0;
                break;
            case GuideType.Task_2:
                Index = 1;
                break;
            case GuideType.Quarmaster:
                Index = 2;
                break;
            case GuideType.Soldier:
                Index = 3;
                break;
            case GuideType.Resource:
                Index = 4;
                break;
        }
        if (Config.Guide.Instance.CanGuide(Index))
        {
            GuideCtrl.Instance.CanCompleteGuide(gameObject.name, 1);
        }
    }
}
