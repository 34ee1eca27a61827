/*
 * Forwards parameterless callbacks from this object to the HeroCtrl and GameCtrl singletons, which
 * play sounds, move or attack, or attack a city. StopAttackCity sets the AttackCityCtrl on the
 * same GameObject as finished after a short delay.
 */
using System.Collections;
using UnityEngine;

public class AnimaEvent:MonoBehaviour {

    public void MoveEvent()
    {
        // While the current player's cartoon is playing in city 1, both the move sound and the
        // move are skipped.
        if (GameGlobal.curPlayer.Cartoon_Play == CartoonPlay.Playing && GameGlobal.curPlayer.CityID == 1)
        {
            return;
        }
        GameCtrl.Instance.PlayAudio(3);

        HeroCtrl.Instance.Move();
    }

    public void AttackEvent()
    {
        HeroCtrl.Instance.Attack();
    }

    public void AudioEvent_HrAtk()
    {
        GameCtrl.Instance.PlayAudio(4);
    }

    /// <summary>
    /// Each of these six wrappers passes one fixed value, from 1 to 6, to AttckCity.
    /// </summary>
    public void AttackCityEvent_1()
    {
        HeroCtrl.Instance.AttckCity(1);
    }
    public void AttackCityEvent_2()
    {
        HeroCtrl.Instance.AttckCity(2);
    }
    public void AttackCityEvent_3()
    {
        HeroCtrl.Instance.AttckCity(3);
    }
    public void AttackCityEvent_4()
    {
        HeroCtrl.Instance.AttckCity(4);
    }
    public void AttackCityEvent_5()
    {
        HeroCtrl.Instance.AttckCity(5);
    }
    public void AttackCityEvent_6()
    {
        HeroCtrl.Instance.AttckCity(6);
    }

    /// <summary>
    /// 攻击动画停止
    /// </summary>
    public void StopAttackCity()
    {
        StartCoroutine(StopAnima());
    }

    public IEnumerator StopAnima()
    {
        // The completion flag is set only after this 0.01-second wait, not during the call.
        yield return new WaitForSeconds(0.01f);
        transform.GetComponent<AttackCityCtrl>().AnimaComplete = true;
    }
}
