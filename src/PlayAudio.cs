/*
 * Plays sound TypeID through GameCtrl. OnClick plays it when ClickTrigger is set and Audio_Play
 * when it is not. Both throw if GameCtrl.Instance is null.
 */
using UnityEngine;

public class PlayAudio:MonoBehaviour
{
    public int TypeID;
    public bool ClickTrigger;

    public void Audio_Play()
    {
        if (ClickTrigger)
            return;

        if (GameCtrl.Instance == null)
        {
            throw new UnityException("GameCtrl.Instance == null");
        }

        GameCtrl.Instance.PlayAudio(TypeID);
    }

    public void OnClick()
    {
        if (!ClickTrigger)
            return;

        if (GameCtrl.Instance == null)
        {
            throw new UnityException("GameCtrl.Instance == null");
        }

        GameCtrl.Instance.PlayAudio(TypeID);
    }
}
